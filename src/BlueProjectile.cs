/*
 * Steers a projectile toward the player by snapping its heading for the first second and slerping
 * at rotationSpeed afterwards. Its forward speed comes from the game difficulty and is stored in a
 * static field, so every instance moves at whatever value SetSpeed wrote last.
 */
using UnityEngine;

public class BlueProjectile : MonoBehaviour {

	public GameObject player;
	public GameObject playerSprite;
	
	public  static float movementSpeed = 9;
	public float rotationSpeed = 6;
	public float lifeTime = 5;
	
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
			movementSpeed = Consts.easySpeedBlueProjectile;
			break;
		case GameType.Dificulty.medium:
			movementSpeed = Consts.mediumSpeedBlueProjectile;
			break;
		case GameType.Dificulty.hard:
			movementSpeed = Consts.hardSpeedBlueProjectile;
			break;
		}
	}
	public void Reset ()
	{
		rotationSpeed = 6;
		movementSpeed = 9;
		lifeTime = 7;
		temporaryTime = 1;
		// SetSpeed runs last, so for easy, medium or hard the difficulty constant replaces the 9
		// set above.
		SetSpeed ();
	}
	// Update is called once per frame
	void Update () 
	{
		
		transform.Translate (Vector3.up * Time.deltaTime * movementSpeed);



		v3Direction = player.transform.position - transform.position;
		float AngleRad = Mathf.Atan2 (v3Direction.x, v3Direction.y);
		float angle = (AngleRad * 180) / Mathf.PI;
		// Atan2(x, y) gives the clockwise angle from +y, while z rotation turns counterclockwise:
		// for a player straight to the right, angle is 90 and z is 270, which points local up at
		// the player.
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

		lifeTime -= Time.deltaTime;
		
		if (lifeTime < 0)
		{
			LevelManager.instance.UnregisterObject(gameObject);
			myStats.Die ();
		}
	}
}
