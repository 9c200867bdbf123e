/*
 * Moves a projectile straight along its own up axis at a speed chosen by difficulty, with no
 * steering. After lifeTime seconds it unregisters and calls ProjectileStats.Die, which, for the
 * yellow type, disables this script.
 */
using UnityEngine;

public class YellowProjectile : MonoBehaviour {

	public GameObject player;
	

	/// <summary>
	/// Static: every yellow projectile shares this value, and each SetSpeed call overwrites it for
	/// all of them.
	/// </summary>
	public static float movementSpeed = 10;
	public float lifeTime = 4;
	
	private ProjectileStats myStats;


	// Use this for initialization
	void Awake () 
	{
		player = GameObject.Find("Player");
		myStats = GetComponent<ProjectileStats> ();


		SetSpeed ();
	}
	

	void SetSpeed ()
	{
		switch (GameType.instance.gameDificulty) 
		{
		case GameType.Dificulty.easy:
			movementSpeed = Consts.easySpeedYellowProjectile;
			break;
		case GameType.Dificulty.medium:
			movementSpeed = Consts.mediumSpeedYellowProjectile;
			break;
		case GameType.Dificulty.hard:
			movementSpeed = Consts.hardSpeedYellowProjectile;
			break;
		}
	}
	public void Reset ()
	{
		movementSpeed = 10;

		lifeTime = 4;

		SetSpeed ();
	}
	// Update is called once per frame
	void Update () 
	{

		transform.Translate (Vector3.up * Time.deltaTime * movementSpeed);
		
		lifeTime -= Time.deltaTime;
		
		if (lifeTime < 0)
		{
			LevelManager.instance.UnregisterObject(gameObject);
			myStats.Die ();
		}
	}
}
