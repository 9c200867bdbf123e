/*
 * Drives a ship that flies to a random slot, fires a ring of three projectiles, then jumps to a
 * new random slot and repeats. SetPosition swaps the given slot for one from ShipManager,
 * StartPositioning starts the flight, and Update handles arrival and the cooldown. Each shot ends
 * by unregistering the old slot and calling Teleport, whose coroutine turns the collider and
 * shooting back on one frame later. Projectiles come from a pool built in Awake and return through
 * ReaddProjectileInPool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BrownShip : MonoBehaviour,IShip {
	public GameObject projectile;
	public GameObject player;
	public GameObject sprite;
	public GameObject turret;
	public GameObject shootingPoint;
	Vector3 placeToPosition;
	bool canMove,canShoot;
	/// <summary>
	/// Static and shared by all BrownShip instances. Awake and Reset both write
	/// Consts.brownShipSpeed into it.
	/// </summary>
	public static float speed;
	float coolDown,currentCoolDown;
	ShipStats myStats;
	tk2dSprite mySprite;
	
	public List<GameObject> myProjectiles;
	
	void Awake()
	{
		speed=Consts.brownShipSpeed;
		coolDown=Consts.brownShipCoolDown;
		currentCoolDown=coolDown;
		player = PlayerStats.instance.gameObject;
		projectile = GetComponent<ShipStats>().projectile;
		sprite = gameObject;
		turret = transform.GetChild(0).gameObject;
		mySprite = GetComponent<tk2dSprite>();
		myStats = GetComponent<ShipStats>();
		myProjectiles = new List<GameObject> ();
	
 		// The pool clones the prefab just read from ShipStats, so it is built after that read.
 		CreateProjectilePool();
		SetStats();		
	}
	
	
	public void ReaddProjectileInPool(GameObject _projectile)
	{
		myProjectiles.Add(_projectile);
	}
	
	/// <summary>
	/// Consts.brownShipProjectilesPool projectiles use the PurpleProjectile behaviour, enough for
	/// the volleys of three that are still out while the next one fires.
	/// </summary>
	void CreateProjectilePool()
	{
		int numberOfInstances=Consts.brownShipProjectilesPool;
		Vector3 newPosition = new Vector3 (100, 0, 0);
		GameObject currentInstance;
		GameObject rootObject = new GameObject ("Z_My Projectiles");
		rootObject.transform.parent = transform.parent;
		
		for(int instancesCounter=0; instancesCounter<numberOfInstances; instancesCounter++)
		{
			currentInstance = (GameObject)Instantiate(projectile,newPosition,Quaternion.identity);
			currentInstance.AddComponent<PurpleProjectile>();
			// Each instance is given brown projectile stats.
			currentInstance.GetComponent<ProjectileStats>().SetMyStats(ProjectileStats.ProjectileType.brown);
			currentInstance.SetActive(false);	
			currentInstance.transform.parent = rootObject.transform;
			myProjectiles.Add (currentInstance);
			currentInstance.GetComponent<ProjectileStats>().MyParent = gameObject;
		}
	}
	
	void Start()
	{
		player = PlayerStats.instance.gameObject;
		projectile = GetComponent<ShipStats>().projectile;
		turret.SetActive(false);
		turret.SetActive(false);
	}
	
	/// <summary>
	/// ShipStats.Reset calls this on reuse. canMove is set here, so Update starts flying toward
	/// placeToPosition without StartPositioning being called again.
	/// </summary>
	public void Reset()
	{
		speed=Consts.brownShipSpeed;
		currentCoolDown=coolDown;
		canShoot=false;
		canMove=true;
	}
	
	public void SetStats()
	{
		GetComponent<ShipStats>().SetMyStats(ShipStats.ShipType.brown);	
	}
	
	public void SetShootingPoint()
	{
		shootingPoint=transform.GetChild(0).transform.GetChild(0).gameObject;	
	}
	
	/// <summary>
	/// The x and y passed in are overwritten by a random position from ShipManager, and their point
	/// is freed.
	/// </summary>
	public void SetPosition(float x, float y)
	{
		placeToPosition.x=x;
		placeToPosition.y=y;
		placeToPosition=GetNewPosition();
		// The slot key is the int cast of the coordinates, which truncates toward zero: 2.7
		// becomes 2 and -2.7 becomes -2.
		ShipManager.instance.UnregisterPosition((int)x,(int)y);
		myStats.myPosition=placeToPosition;
		SetShootingPoint();
	}
	
	public void SetProjectile()
	{
		
	}
		
	public void StartPositioning()
	{	
		// This starts movement only. Update turns shooting on when the slot is reached.
		canMove=true;
	}
		
	void Teleport()
	{
		// The parent jumps straight to the target with no flight. canMove is already false after
		// arrival, so Update does not move it.
		transform.parent.position=placeToPosition;
		// The collider is off during the jump and is switched back on in GrowAlpha.
		GetComponent<BoxCollider2D>().enabled=false;
		StartCoroutine(GrowAlpha());
	}
	
	IEnumerator GrowAlpha()
	{
		// Collision and shooting resume at the end of the frame of the jump. The cooldown was
		// refilled before Shoot ran, so the next volley waits a full interval.
		yield return new WaitForEndOfFrame();
		canShoot=true;
		GetComponent<BoxCollider2D>().enabled=true;
	}

	public void StartShooting()
	{
		Shoot();
	}

	public void Die()
	{
		
	}
	
	public Vector3 GetNewPosition()
	{
		return ShipManager.instance.GetRandomPosition();
	}
	
	void Shoot()
	{
		AudioManager.instance.PlaySound(AudioManager.SoundType.teleportShipShoot);
		// Shooting is turned off so the timer does not run during the jump, and GrowAlpha turns it
		// back on.
		canShoot = false;
		// The ring centre is moved by half the scale from the ship's position, so fireDirection is not
		// exactly radial. With a scale of 1, the radius is 3 and shots leave at 0°, 120° and 240°.
		float originX= transform.position.x - transform.localScale.x/2;
		float originY = transform.position.y - transform.localScale.y/2;
		
		float circleRadius = transform.localScale.x*3;
		float numberOfProjectiles = 3;
		
		for(int i = 0; i < numberOfProjectiles; i++) 
		{
		    float projectileX = originX + (circleRadius * Mathf.Cos(2 * Mathf.PI * i / numberOfProjectiles));
		    float projectileY = originY + (circleRadius * Mathf.Sin(2 * Mathf.PI * i / numberOfProjectiles));
		    Vector3 pos = new Vector3(projectileX, projectileY, transform.position.z);
		    // With scale 1 and the ship at the origin, the first shot is placed at (2.5, -0.5) and
		    // its direction is about (0.98, -0.20).
		    Vector3 fireDirection = (pos - transform.position).normalized; // the initial direction of the projectile
		
			myProjectiles[0].SetActive(true);
			myProjectiles[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);
			myProjectiles[0].transform.position = pos ;
			myProjectiles[0].GetComponent<PurpleProjectile>().enabled=true;
			myProjectiles[0].GetComponent<CircleCollider2D>().enabled=true;	
			myProjectiles[0].GetComponent<PurpleProjectile>().Reset();
			myProjectiles[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);
			myProjectiles[0].GetComponent<PurpleProjectile>().SetDirection(fireDirection);
			LevelManager.instance.RegisterObject(myProjectiles[0]);	
			// Each projectile leaves the pool as it is fired, so one volley takes three entries
			// from the front.
			myProjectiles.RemoveAt(0);
		}
		// The new slot is taken before the old one in myStats.myPosition is freed, then recorded
		// for the next jump and for death.
		placeToPosition=GetNewPosition();
		ShipManager.instance.UnregisterPosition((int)myStats.myPosition.x,(int)myStats.myPosition.y);
		myStats.myPosition=placeToPosition;
		Teleport();
	}

	void Update()
	{
		
		if(canMove)
		{
			transform.parent.position=Vector3.MoveTowards(transform.parent.position,placeToPosition,speed*Time.deltaTime);	
			
			if(Mathf.Abs(transform.position.x - placeToPosition.x) < 0.1f)
			{
				if(Mathf.Abs(transform.position.y - placeToPosition.y) < 0.1f)
				{
					canShoot=true;
					canMove=false;
				}	
			}
			
		}
		
		// Runs only between arrival or teleport and the next shot. The refill drops the part below
		// zero.
		if(canShoot)
		{
			currentCoolDown-=Time.deltaTime;
			if(currentCoolDown<0)
			{
				currentCoolDown = coolDown;
				Shoot();
			}
		}
	}
}
