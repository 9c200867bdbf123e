/*
 * Makes a scenery object drift slowly toward random points near where it started, choosing a new
 * point and a new duration whenever the previous duration runs out.
 */
using UnityEngine;

public class Environment : MonoBehaviour {

    float randomTime;

    Vector3 newPosition;
    float speed;

    float maxX;
    float maxY;
    


    void Awake()
    {
        speed = 0.3f;

        // Targets are drawn from a 6-unit range ending 3 above the start on each axis. For
        // example, a start x of 2 gives target x values from -1 to 5.
        maxX = transform.position.x + 3;
        maxY = transform.position.y + 3;

        newPosition = transform.position;

        GetNewPosition();
        GetRandomTime();
    }

    void GetNewPosition()
    {
        float newXPosition = Random.Range(maxX - 6, maxX);
        float newYPosition = Random.Range(maxY - 6, maxY);

        newPosition.x = newXPosition;
        newPosition.y = newYPosition;
    }

    void GetRandomTime()
    {
        // Int overload, so the duration is a whole number of seconds from 1 to 6.
        randomTime = Random.Range(1, 7);
    }
    
	void Update () {

        if(randomTime > 0)
        {
            randomTime -= Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, newPosition, speed * Time.deltaTime);
        }else
        {
            GetRandomTime();
            GetNewPosition();
        }

	}
}
