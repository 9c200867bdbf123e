/*
 * Drives a green ship that flies to a set point, then keeps roaming between random points while
 * firing single pooled projectiles on a timer. SetPosition must run before StartPositioning or
 * StartShooting, since it sets the target and the shooting point that Shoot reads. Fired
 * projectiles leave the front of myProjectiles and return at the back through
 * ReaddProjectileInPool, so the list acts as a queue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class GreenShip: MonoBehaviour, IShip {
	public GameObject projectile;
	public GameObject bigProjectile;
	public GameObject player;
	public GameObject sprite;
	public GameObject turret;
	public GameObject shootingPoint;

	private Vector3 placeToPosition;
	private Vector3 myRotation;

	private float rotationSpeed;

	private bool canMove;
	private bool canShoot;
	/// <summary>
	/// Static, so every GreenShip shares one speed; each Awake rewrites it with the same constant.
	/// </summary>
	public static float speed;
	private float coolDown;
	private float currentCoolDown;

	private float coolDown2;
	private float currentCoolDown2;

	private ShipStats myStats;
	public List<GameObject> myProjectiles;
	public List<GameObject> myProjectiles2;

	void Awake () {
		speed = Consts.greenShipSpeed;
		coolDown = Consts.greenShipCoolDown;
		// The first shot comes one second after the ship reaches its first point; later shots use
		// coolDown.
		currentCoolDown = 1.0f;
		rotationSpeed = 2f;
		myRotation = new Vector3();

		coolDown2 = Consts.greenShipCoolDown2;
		currentCoolDown2 = coolDown2;

		player = PlayerStats.instance.gameObject;
		projectile = this.GetComponent<ShipStats>().projectile;
		sprite = this.gameObject;
		turret = this.transform.GetChild(0).gameObject;
		myStats = this.GetComponent<ShipStats>();
		myProjectiles = new List<GameObject>();
		myProjectiles2 = new List<GameObject>();
		CreateProjectilePool();
		SetStats();
		turret.GetComponent<tk2dSprite>().SetSprite(10);
	}

	public void ReaddProjectileInPool(GameObject _projectile){
		myProjectiles.Add(_projectile);
	}

	public void ReaddProjectileInPool2(GameObject _projectile){
		myProjectiles2.Add(_projectile);
	}

	/// <summary>
	/// Pre-spawns the pool inactive at x = 100 under a holder inside the level's projectile pool
	/// object, each projectile recording this ship as MyParent.
	/// </summary>
	private void CreateProjectilePool(){
		Vector3 _offScreen = new Vector3(100, 0.0f, 0.0f);
		GameObject parentObject = new GameObject("Z_My Projectiles");
		parentObject.transform.parent = LevelManager.instance.projectilesPoolObject.transform;
		GameObject spawnedObject;
		for(int i = 0; i < Consts.greenShipProjectilesPool; i++){
			spawnedObject = (GameObject) Instantiate(projectile, _offScreen, Quaternion.identity);
			spawnedObject.AddComponent<BlueProjectile>();
			spawnedObject.GetComponent<ProjectileStats>().SetMyStats(ProjectileStats.ProjectileType.green);
			spawnedObject.SetActive(false);
			spawnedObject.transform.parent = parentObject.transform;
			myProjectiles.Add (spawnedObject);
			spawnedObject.GetComponent<ProjectileStats>().MyParent = gameObject;
		}
	}

	void Start () {
		player = PlayerStats.instance.gameObject;
		projectile = GetComponent<ShipStats>().projectile;
		turret.SetActive(true);
	}

	public void SetStats(){
		myStats.SetMyStats(ShipStats.ShipType.green);
	}

	public void SetShootingPoint(){
		shootingPoint = transform.GetChild(0).transform.GetChild(0).gameObject;
	}

	public void SetPosition(float x, float y){
		placeToPosition.x = x;
		placeToPosition.y = y;
		myStats.myPosition = placeToPosition;
		SetShootingPoint();
	}

	public void SetProjectile(){

	}

	public void StartPositioning( ){
		canMove = true;
	}

	/// <summary>
	/// Picks a roaming target 5 units inside the horizontal limits and within ±4 vertically, at z =
	/// -10.
	/// </summary>
	public Vector3 GetNewPosition(){
		Vector3 placerToPosition = new Vector3(0.0f, 0.0f, -10f);
		float x = UnityEngine.Random.Range(Consts.minX + 5, Consts.maxX-5);
		float y = UnityEngine.Random.Range(-4f, 4f);
		placerToPosition.x = x;
		placerToPosition.y = y;
		return placerToPosition;
	}

	public void StartShooting( ){
		Shoot();
	}

	public void Die(){

	}


	/// <summary>
	/// Needs a pooled projectile; on an empty list, index 0 throws.
	/// </summary>
	void Shoot(){
		AudioManager.instance.PlaySound(AudioManager.SoundType.normalShipShoot);
		myProjectiles[0].SetActive(true);
		myProjectiles[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);
		myProjectiles[0].transform.position = shootingPoint.transform.position;

		myProjectiles[0].GetComponent<BlueProjectile>().enabled = true;
		myProjectiles[0].GetComponent<CircleCollider2D>().enabled = true;
		myProjectiles[0].GetComponent<BlueProjectile>().Reset();
		myProjectiles[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);
		myProjectiles[0].transform.localEulerAngles = this.transform.localEulerAngles;
		LevelManager.instance.RegisterObject(myProjectiles[0]);
		myProjectiles.RemoveAt(0);
	}


	void Update () {
		if(canMove){
			Vector3 direction = placeToPosition - transform.position;
			// Atan2(x, y) measures from the +y axis, so z = 360 - angle points the ship's local up
			// at the target: a target straight to the right gives angle 90 and z = 270.
			float angle = Mathf.Atan2(direction.x, direction.y) * Mathf.Rad2Deg;
			myRotation.z = 360 - angle;
			// The parent moves and turns while arrival is tested on this transform; the turn eases
			// in at rotationSpeed rather than snapping.
			transform.parent.rotation  = Quaternion.Slerp (transform.rotation, Quaternion.Euler(myRotation), rotationSpeed * Time.deltaTime);
			transform.parent.position = Vector3.MoveTowards(transform.parent.position, placeToPosition, speed*Time.deltaTime);
			// Arrival within 0.1 on both axes enables firing and picks the next random point, so
			// the ship never stops moving.
			if(Mathf.Abs(transform.position.x - placeToPosition.x) < 0.1f){
				if(Mathf.Abs(transform.position.y - placeToPosition.y) < 0.1f){
					canShoot = true;
					placeToPosition = GetNewPosition();
					StartPositioning();
				}
			}
		}
		if(canShoot){
			currentCoolDown -= Time.deltaTime;
			currentCoolDown2 -= Time.deltaTime;
			if(currentCoolDown < 0){
				// Resetting to the full cooldown drops any overshoot, so each interval runs up to
				// one frame longer than coolDown.
				currentCoolDown = coolDown;
				Shoot();
			}
		}
	}
}
