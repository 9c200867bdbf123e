/*
 * Turns this object smoothly, a little each frame, so that its local down axis points at the
 * player.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{

    GameObject target;
    Vector3 myRotation;
    float rotationSpeed;
    
    void Start()
    {
        target = PlayerStats.instance.gameObject;
        myRotation = new Vector3();
        rotationSpeed = 3;
    }

    void Update()
    {
        Vector3 direction = target.transform.position - transform.position;

        float rotationZ = Mathf.Atan2(direction.x, direction.y) * Mathf.Rad2Deg;

        rotationZ += 90;
      
        // Atan2 takes x first, so the angle a is measured from up toward right, and z works out to
        // 540 - a. For example, a player directly to the right gives a = 90 and z = 450, which
        // equals 90 and turns local down to face right.
        myRotation.z = 360 - rotationZ + 270;

        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(myRotation), rotationSpeed * Time.deltaTime);

    
    }
}
