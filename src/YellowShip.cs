/*
 * Drives a yellow ship that flies to a set point, then stands still and fires from its turret on
 * two independent timers. One timer fires a pair of yellow projectiles from the turret's two
 * muzzles, and the other fires a single blue-type projectile from between them. Each kind comes
 * from its own pool list, used as a queue that takes returns at the back. SetPosition must run
 * before StartPositioning or any shot, since it sets the target and both muzzle points.
 */
using System.Collections.Generic;
using UnityEngine;
public class YellowShip: MonoBehaviour, IShip {
	public GameObject projectile;

	private GameObject turret;
	private GameObject shootingPoint;
	private GameObject shootingPoint2;

	private Vector3 myRotation;
	private Vector3 placeToPosition;

	private bool canMove;
	private bool canShoot;
	/// <summary>
	/// Static and shared by every YellowShip.
	/// </summary>
	public static float speed;
	private float coolDown;
	private float coolDown2;

	private float currentCoolDown;
	private float currentCoolDown2;

	private ShipStats myStats;
	public List<GameObject> myProjectiles;
	public List<GameObject> myProjectiles2;

	void Awake () {
		speed = Consts.yellowShipSpeed;
		coolDown = Consts.yellowShipCoolDown;
		coolDown2 = Consts.yellowShipCoolDown2;
		currentCoolDown = coolDown;
		currentCoolDown2 = coolDown2;

		myRotation = new Vector3();

		projectile = GetComponent<ShipStats>().projectile;
		turret = this.transform.GetChild(0).gameObject;
		myStats = this.GetComponent<ShipStats>();
		myProjectiles = new List<GameObject>();
		myProjectiles2 = new List<GameObject>();
		CreateProjectilePool();
		SetStats();
		turret.GetComponent<tk2dSprite>().SetSprite("ship5_gun");
	}

	public void ReaddProjectileInPool(GameObject _projectile){
		myProjectiles.Add(_projectile);
	}
	
	public void ReaddProjectileInPool2(GameObject _projectile){
		myProjectiles2.Add(_projectile);
	}

	/// <summary>
	/// Builds two pools under one holder placed beside the ship: myProjectiles for YellowProjectile
	/// shots and myProjectiles2 for BlueProjectile shots.
	/// </summary>
	private void CreateProjectilePool(){
		Vector3 _offScreen = new Vector3(100, 0.0f, 0.0f);
		GameObject parentObject = new GameObject("Z_My Projectiles");
		parentObject.transform.parent = transform.parent;
		GameObject spawnedObject;
		for(int i = 0; i < Consts.yellowShipProjectilesPool; i++){
			spawnedObject = (GameObject) Instantiate(projectile, _offScreen, Quaternion.identity);
			spawnedObject.AddComponent<YellowProjectile>();
			spawnedObject.GetComponent<ProjectileStats>().SetMyStats(ProjectileStats.ProjectileType.yellow);
			spawnedObject.SetActive(false);
			spawnedObject.transform.parent = parentObject.transform;
			myProjectiles.Add (spawnedObject);
			spawnedObject.GetComponent<ProjectileStats>().MyParent = gameObject;
		}
		for(int i = 0; i < Consts.yellowShipProjectilesPool2; i++){
			spawnedObject = (GameObject) Instantiate(projectile, _offScreen, Quaternion.identity);
			spawnedObject.AddComponent<BlueProjectile>();
			spawnedObject.GetComponent<ProjectileStats>().SetMyStats(ProjectileStats.ProjectileType.blue);
			// Assigned after SetMyStats, so yellowAndBlue is the type left on these projectiles
			// whatever SetMyStats stored.
			spawnedObject.GetComponent<ProjectileStats>().myType = ProjectileStats.ProjectileType.yellowAndBlue;
			spawnedObject.SetActive(false);
			spawnedObject.transform.parent = parentObject.transform;
			myProjectiles2.Add (spawnedObject);
			spawnedObject.GetComponent<ProjectileStats>().MyParent = gameObject;
		}
	}

	void Start () {
		projectile = GetComponent<ShipStats>().projectile;
		turret.SetActive(false);
	}

	/// <summary>
	/// Stops firing, refills both timers and sets turret sprite 9; firing resumes only when Update
	/// sees an arrival.
	/// </summary>
	public void Reset(){
		canShoot = false;
		currentCoolDown = coolDown;
		currentCoolDown2 = coolDown2;
		turret.GetComponent<tk2dSprite>().SetSprite(9);
	}

	public void SetStats(){
		this.GetComponent<ShipStats>().SetMyStats(ShipStats.ShipType.yellow);
	}

	public void SetShootingPoint(){
		// Both muzzles are children of the turret, which is the ship's first child, at child
		// indices 1 and 2.
		shootingPoint = transform.GetChild(0).transform.GetChild(1).gameObject;
		shootingPoint2 = transform.GetChild(0).transform.GetChild(2).gameObject;
	}
	
	public void SetPosition(float x, float y){
		placeToPosition.x = x;
		placeToPosition.y = y;
		myStats.myPosition = placeToPosition;
		SetShootingPoint();
	}

	/// <summary>
	/// The +180 points the hull's local down axis at the target: a target straight to the right
	/// gives angle 90 and z = 450, which is 90. The turret stays hidden during the trip.
	/// </summary>
	public void StartPositioning( ){
		Vector3 direction = placeToPosition - transform.position;
		float angle = Mathf.Atan2(direction.x, direction.y) * Mathf.Rad2Deg;
		transform.eulerAngles = new Vector3(0.0f, 0.0f, 360.0f-angle + 180);
		canMove = true;
		turret.SetActive(false);
		GetComponent<ShipStats>().enabled = true;
	}

	public void StartShooting( ){
		Shoot();
	}

	public void Die(){

	}


	/// <summary>
	/// Each call takes two projectiles from the front of myProjectiles, one per muzzle; with fewer
	/// than two, an index throws.
	/// </summary>
	void Shoot(){
		AudioManager.instance.PlaySound(AudioManager.SoundType.sniperShipShoot);
		myProjectiles[0].SetActive(true);
		myProjectiles[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);
		myProjectiles[0].transform.position = shootingPoint.transform.position;
		myProjectiles[0].GetComponent<YellowProjectile>().enabled = true;
		myProjectiles[0].GetComponent<CircleCollider2D>().enabled = true;
		myProjectiles[0].GetComponent<YellowProjectile>().Reset();
		myProjectiles[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);
		// Each projectile copies the turret's local angles and adds 180 on z, so it faces half a
		// turn from the turret; myRotation is only scratch space here.
		myProjectiles[0].transform.localEulerAngles = this.transform.GetChild(0).transform.localEulerAngles;
		myRotation = myProjectiles[0].transform.localEulerAngles;
		myRotation.z = myRotation.z + 180;
		myProjectiles[0].transform.localEulerAngles = myRotation;
		LevelManager.instance.RegisterObject(myProjectiles[0]);
		myProjectiles.RemoveAt(0);

		myProjectiles[0].SetActive(true);
		myProjectiles[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);
		myProjectiles[0].transform.position = shootingPoint2.transform.position;
		myProjectiles[0].GetComponent<YellowProjectile>().enabled = true;
		myProjectiles[0].GetComponent<CircleCollider2D>().enabled = true;
		myProjectiles[0].GetComponent<YellowProjectile>().Reset();
		myProjectiles[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);
		myProjectiles[0].transform.localEulerAngles = this.transform.GetChild(0).transform.localEulerAngles;
		myRotation = myProjectiles[0].transform.localEulerAngles;
		myRotation.z = myRotation.z + 180;
		myProjectiles[0].transform.localEulerAngles = myRotation;
		LevelManager.instance.RegisterObject(myProjectiles[0]);
		myProjectiles.RemoveAt(0);
	}

	/// <summary>
	/// Fires one projectile from myProjectiles2 at the midpoint of the two muzzles, angled like the
	/// hull rather than the turret.
	/// </summary>
	private void Shoot2(){
		AudioManager.instance.PlaySound(AudioManager.SoundType.normalShipShoot);
		myProjectiles2[0].SetActive(true);
		myProjectiles2[0].transform.position = (shootingPoint.transform.position + shootingPoint2.transform.position)/2;
		myProjectiles2[0].GetComponent<BlueProjectile>().enabled = true;
		myProjectiles2[0].GetComponent<CircleCollider2D>().enabled = true;
		myProjectiles2[0].GetComponent<BlueProjectile>().Reset();
		myProjectiles2[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);
		myProjectiles2[0].transform.localEulerAngles = this.transform.localEulerAngles;
		LevelManager.instance.RegisterObject(myProjectiles2[0]);
		myProjectiles2.RemoveAt(0);
	}


	void Update () {
		if(canMove){
			transform.parent.position = Vector3.MoveTowards(transform.parent.position, placeToPosition, speed*Time.deltaTime);
			if(Mathf.Abs(transform.position.x - placeToPosition.x) < 0.1f){
				if(Mathf.Abs(transform.position.y - placeToPosition.y) < 0.1f){
					canShoot = true;
					canMove = false;
					// On arrival the turret appears with sprite 9 and the hull's local rotation is
					// zeroed, undoing the travel heading set by StartPositioning.
					turret.SetActive(true);
					turret.GetComponent<tk2dSprite>().SetSprite(9);
					transform.localEulerAngles = Vector3.zero;
					myStats.SetNewAnimation();
				}
			}
		}
		// The two timers run separately: with coolDown 2 and coolDown2 3, for example, pairs fire
		// just after 2, 4 and 6 s and single shots just after 3 and 6 s from arrival.
		if(canShoot){
			currentCoolDown -= Time.deltaTime;
			currentCoolDown2 -= Time.deltaTime;
			if(currentCoolDown < 0){
				// Resetting to the full value drops the frame's overshoot, so intervals run up to
				// one frame longer than set.
				currentCoolDown = coolDown;
				Shoot();
			}
			if(currentCoolDown2 < 0){
				currentCoolDown2= coolDown2;
				Shoot2();
			}
		}
	}
}
