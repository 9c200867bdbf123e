/*
 * Moves a projectile forward along its own up axis while turning it toward the player. For the
 * first second its heading snaps straight at the player; after that it eases round at
 * rotationSpeed. When lifeTime runs out it unregisters and calls ProjectileStats.Die, which, for
 * the BIG type, disables this script.
 */
using UnityEngine;

public class BigProjectile : MonoBehaviour {

	public GameObject player;
	public GameObject playerSprite;


	public float rotationSpeed = 2;
	public int movementSpeed = 4;
	public float lifeTime = 10;
	
	private ProjectileStats myStats;
	
	private Vector3 rotation;
	private Vector3 v3Direction;
	private float temporaryTime;
	// Use this for initialization
	void Awake () 
	{
		player = PlayerStats.instance.gameObject;
		playerSprite = player.transform.GetChild (0).gameObject;
		
		myStats = GetComponent<ProjectileStats> ();
		
		
		
		
		rotation = new Vector3 (0, 0, 0);
		temporaryTime = 1;
	}

	public void Reset ()
	{
		rotationSpeed = 2;
		movementSpeed = 4;
		lifeTime = 10;
		temporaryTime = 1;
	}
	// Update is called once per frame
	void Update () 
	{
		
		transform.Translate (Vector3.up * Time.deltaTime * movementSpeed);
		
		v3Direction = player.transform.position - transform.position;
		float AngleRad = Mathf.Atan2 (v3Direction.x, v3Direction.y);
		float angle = (AngleRad * 180) / Mathf.PI;
		rotation.z =  360 - angle;
		
		
		
		
		if (temporaryTime > 0)
		{
			temporaryTime -= Time.deltaTime;
			transform.eulerAngles = (rotation);
			
		}
		else
		{
			// With rotationSpeed 2 at 60 frames per second, t is about 0.033, so each frame closes
			// roughly 3% of the remaining turn.
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(rotation), rotationSpeed * Time.deltaTime);	
		}
		
		lifeTime -= Time.deltaTime;
		
		if (lifeTime < 0)
		{
			LevelManager.instance.UnregisterObject(gameObject);
			myStats.Die ();
		}
	}
}
