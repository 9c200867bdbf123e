/*
 * Moves a projectile in two phases. For wanderTime seconds it drifts along direction, set by
 * SetDirection and applied in its own local space. Then it homes on the player, snapping its
 * heading for one second before slerping at rotationSpeed. lifeTime counts only in the homing
 * phase, so the field defaults give about 5.5 seconds in all. The speed is static and set by
 * difficulty.
 */
using UnityEngine;

public class PurpleProjectile : MonoBehaviour 
{

	public GameObject player;
	
	public  static float movementSpeed = 9;
	public float rotationSpeed = 1.5f;
	public float wanderTime = 0.5f;
	public float lifeTime = 5;
	public Vector3 direction;

	private ProjectileStats myStats;
	
	private Vector3 rotation;
	private float temporaryTime;
	// Use this for initialization
	void Awake () 
	{
		// Looks the player up by the object name "Player", which must match exactly.
		player = GameObject.Find("Player");
		myStats = GetComponent<ProjectileStats> ();
		
		
		
		
		rotation = new Vector3 (0, 0, 0);
		temporaryTime = 1;

		SetSpeed ();
	}

	void Start () 
	{

	}

	void SetSpeed ()
	{
		switch (GameType.instance.gameDificulty) 
		{
		case GameType.Dificulty.easy:
			movementSpeed = Consts.easySpeedPurpleProjectile;
			break;
		case GameType.Dificulty.medium:
			movementSpeed = Consts.mediumSpeedPurpleProjectile;
			break;
		case GameType.Dificulty.hard:
			movementSpeed = Consts.hardSpeedPurpleProjectile;
			break;
		}
	}

	/// <summary>
	/// Restores wanderTime and temporaryTime too, so a reused projectile drifts and snaps again;
	/// SetSpeed then replaces the 9 for each difficulty.
	/// </summary>
	public void Reset ()
	{
		movementSpeed = 9;
		rotationSpeed = 4;
		wanderTime = 0.5f;
		temporaryTime = 1;
		lifeTime = 9;

		SetSpeed ();
	}

	public void SetDirection (Vector3 _direction)
	{
		direction = _direction;
	}

	void Update () 
	{
	
		if (wanderTime > 0)
		{		
			wanderTime -= Time.deltaTime;
			transform.Translate (direction * Time.deltaTime * movementSpeed);
		}
		else
		{	
			Vector3 v3Direction = player.transform.position - transform.position;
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
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(rotation), rotationSpeed * Time.deltaTime);	
			}
				

			
			transform.Translate (Vector3.up * Time.deltaTime * movementSpeed);
			lifeTime -= Time.deltaTime;

			if (lifeTime < 0)
			{
				LevelManager.instance.UnregisterObject(gameObject);
				myStats.Die ();
			}
	}
	}
}
