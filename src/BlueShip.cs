/*
 * Drives one kind of enemy ship: it moves its parent object to an assigned point, then fires
 * pooled projectiles on two timers until it is disabled. SetPosition stores the target and finds
 * the shooting point, StartPositioning turns the ship toward the target and starts movement, and
 * Update moves the ship, detects arrival and runs the cooldowns. Projectiles are created once in
 * Awake, taken from the front of a list when fired and handed to LevelManager, and come back
 * through the Readd methods. ShipStats on the same object supplies the projectile prefab and keeps
 * the target slot, and it re-enables and resets this component when the ship is reused.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlueShip : MonoBehaviour,IShip 
{
	public GameObject projectile;
	public GameObject player;
	public GameObject sprite;
	public GameObject turret;
	public GameObject shootingPoint;
	Vector3 placeToPosition;
	bool canMove,canShoot;
	/// <summary>
	/// Static, so every BlueShip shares one speed, and each Awake writes Consts.blueShipSpeed into
	/// it again.
	/// </summary>
	public static float speed;
	/// <summary>
	/// coolDown is the full interval, and currentCoolDown counts down from it in Update once the
	/// ship can shoot.
	/// </summary>
	float coolDown,currentCoolDown;
	/// <summary>
	/// Timer for the big shot, fixed at 10 seconds.
	/// </summary>
	float coolDown2,currentCoolDown2;
	ShipStats myStats;
	
	/// <summary>
	/// Idle normal projectiles. Index 0 is the next to fire, and a fired projectile stays out of
	/// the list until it is readded.
	/// </summary>
	public List<GameObject> myProjectiles;	
	/// <summary>
	/// Idle big projectiles, handled the same way.
	/// </summary>
	public List<GameObject> myProjectiles2;	
	
	void Awake()
	{
		speed=Consts.blueShipSpeed;
		coolDown=Consts.blueShipCoolDown;
		coolDown2=10f;
		currentCoolDown=coolDown;
		currentCoolDown2=coolDown2;
		player = PlayerStats.instance.gameObject;
		projectile = GetComponent<ShipStats>().projectile;
		sprite = gameObject;
		turret = transform.GetChild(0).gameObject;
		myStats = GetComponent<ShipStats>();
		myProjectiles = new List<GameObject> ();
		myProjectiles2 = new List<GameObject> ();
 		// The pool is built from the prefab just read from ShipStats, so that read has to come
 		// first.
 		CreateProjectilePool();
		SetStats();	
		canShoot = false;	
		turret.GetComponent<tk2dSprite>().SetSprite("ship1_gun");
	}
	
	/// <summary>
	/// Returned projectiles go to the back, so idle ones are reused oldest first.
	/// </summary>
	public void ReaddProjectileInPool(GameObject _projectile)
	{
		myProjectiles.Add(_projectile);
	}
	
	public void ReaddProjectileInPool2(GameObject _projectile)
	{
		myProjectiles2.Add(_projectile);
	}
	
 	void CreateProjectilePool()
	{
		int numberOfInstances=Consts.blueShipProjectilesPool;
		// Instances start inactive at x 100 until they are fired.
		Vector3 newPosition = new Vector3 (100, 0, 0);
		GameObject currentInstance;
		// A holder created as a sibling of the ship, under the same parent, keeps the pooled
		// projectiles together.
		GameObject rootObject = new GameObject ("Z_My Projectiles");
		rootObject.transform.parent = transform.parent;
		
		for(int instancesCounter=0; instancesCounter<numberOfInstances; instancesCounter++)
		{
			currentInstance = (GameObject)Instantiate(projectile,newPosition,Quaternion.identity);
			currentInstance.AddComponent<BlueProjectile>();
			currentInstance.SetActive(false);	
			currentInstance.transform.parent = rootObject.transform;
			myProjectiles.Add (currentInstance);
			// MyParent records this ship as the projectile's owner.
			currentInstance.GetComponent<ProjectileStats>().MyParent = gameObject;
		}
		
		// Two big projectiles have both SetMyStats and myType set to BIG, and ShipStats treats a
		// hit from a BIG projectile as fatal.
		for(int instancesCounter2=0; instancesCounter2<2; instancesCounter2++)
		{
			currentInstance = (GameObject)Instantiate(projectile,newPosition,Quaternion.identity);
			currentInstance.AddComponent<BigProjectile>();
			currentInstance.GetComponent<ProjectileStats>().SetMyStats(ProjectileStats.ProjectileType.BIG);
			currentInstance.GetComponent<ProjectileStats>().myType = ProjectileStats.ProjectileType.BIG;
			currentInstance.SetActive(false);	
			currentInstance.transform.parent = rootObject.transform;
			myProjectiles2.Add (currentInstance);
			currentInstance.GetComponent<ProjectileStats>().MyParent = gameObject;
		}
	}
	
	void Start()
	{
		player = PlayerStats.instance.gameObject;
		projectile = GetComponent<ShipStats>().projectile;
		turret.SetActive(false);
	}
	
	/// <summary>
	/// ShipStats.Reset calls this when a pooled ship is reused. It hides the turret, stops firing
	/// and refills both timers, so the first shots wait a full interval after the next arrival.
	/// </summary>
	public void Reset()
	{
		turret.GetComponent<tk2dSprite>().SetSprite(5);
		turret.SetActive(false);
		canShoot = false;
		currentCoolDown = coolDown;
		currentCoolDown2 = coolDown2;
	}
	
	public void SetStats()
	{
		GetComponent<ShipStats>().SetMyStats(ShipStats.ShipType.blue);	
	}
	
	public void SetShootingPoint()
	{
		// The shooting point is the first child of the turret, and the turret is this object's
		// first child.
		shootingPoint=transform.GetChild(0).transform.GetChild(0).gameObject;	
	}
	
	public void SetPosition(float x, float y)
	{
		placeToPosition.x=x;
		placeToPosition.y=y;
		// The target is also written to ShipStats, which unregisters it from ShipManager when the
		// ship dies. z keeps its previous value.
		myStats.myPosition=placeToPosition;
		SetShootingPoint();
	}
	
	public void SetProjectile()
	{
		
	}
	
	public void StartPositioning()
	{	
		Vector3 direction = placeToPosition - transform.position;
		// Atan2(x, y) measures the angle from +y. A target straight above gives angle 0 and a z
		// rotation of 540, which is 180°. A target straight below gives 180 and a z rotation of
		// 360, which is 0°.
		float angle = Mathf.Atan2(direction.x, direction.y) * Mathf.Rad2Deg;
 		transform.eulerAngles = new Vector3(0,0,360-angle+180);
		// Update takes over from here, and shooting stays off until the ship arrives.
		canMove=true;
		turret.GetComponent<tk2dSprite>().SetSprite(5);
	}

	public void StartShooting()
	{
		Shoot();
	}

	public void Die()
	{

	}
	
	/// <summary>
	/// SetShootingPoint must have run and myProjectiles must hold at least one idle projectile.
	/// </summary>
	void Shoot()
	{
		AudioManager.instance.PlaySound(AudioManager.SoundType.normalShipShoot);
		
		// canHit is cleared on every launch, and ShipStats ignores a projectile whose canHit is
		// false.
		myProjectiles[0].GetComponent<ProjectileStats>().canHit=false;
		myProjectiles[0].transform.localEulerAngles = transform.localEulerAngles;
		myProjectiles[0].SetActive(true);
		myProjectiles[0].transform.position = shootingPoint.transform.position;
		myProjectiles[0].GetComponent<BlueProjectile>().enabled=true;
		myProjectiles[0].GetComponent<CircleCollider2D>().enabled=true;	
		myProjectiles[0].GetComponent<BlueProjectile>().Reset();
		myProjectiles[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);
		LevelManager.instance.RegisterObject(myProjectiles[0]);
		// Removing the projectile from the pool keeps it from being fired again until it is
		// readded.
		myProjectiles.RemoveAt(0);
	}
	
	void Shoot2()
	{
		AudioManager.instance.PlaySound(AudioManager.SoundType.BigProjectile);
		myProjectiles2[0].SetActive(true);
		myProjectiles2[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);
		myProjectiles2[0].transform.position = shootingPoint.transform.position;
		myProjectiles2[0].GetComponent<BigProjectile>().enabled=true;
		myProjectiles2[0].GetComponent<CircleCollider2D>().enabled=true;	
		myProjectiles2[0].GetComponent<BigProjectile>().Reset();
		myProjectiles2[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);
		myProjectiles2[0].transform.localEulerAngles = transform.localEulerAngles;
		LevelManager.instance.RegisterObject(myProjectiles2[0]);
		myProjectiles2.RemoveAt(0);
	}

	void Update()
	{
		if(canMove)
			{
			turret.SetActive(false);
			// The parent is what moves. MoveTowards never overshoots, so each frame's step is at
			// most speed times deltaTime.
			transform.parent.position=Vector3.MoveTowards(transform.parent.position,placeToPosition,speed*Time.deltaTime);
			
			
			// Arrival is judged on this object's own position, within 0.1 on both axes, and it
			// switches on the turret and the timers.
			if(Mathf.Abs(transform.position.x - placeToPosition.x) < 0.1f)
			{
				if(Mathf.Abs(transform.position.y - placeToPosition.y) < 0.1f)
				{				
					canShoot=true;
					canMove=false;
					turret.SetActive(true);
					turret.GetComponent<tk2dSprite>().SetSprite("ship1_gun");
					turret.GetComponent<tk2dSprite>().SetSprite(5);
					myStats.SetNewAnimation();
				}
				
			}
		}
		
		if(canShoot)
		{
			// The part below zero is dropped on refill. With coolDown 2 and a frame that ends at
			// -0.03, the next shot still waits a full 2 seconds.
			currentCoolDown-=Time.deltaTime;
			currentCoolDown2-=Time.deltaTime;
			if(currentCoolDown<0)
			{
				currentCoolDown = coolDown;
				Shoot();
			}
			// The big shot fires only on hard difficulty. On other difficulties currentCoolDown2
			// keeps falling and is never refilled.
			if(currentCoolDown2<0 && GameType.instance.gameDificulty==GameType.Dificulty.hard)
			{
				currentCoolDown2 = coolDown2;
				Shoot2();
			}
		}
	}
}
