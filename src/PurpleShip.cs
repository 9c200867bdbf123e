/*
 * Drives a purple ship that flies once to a set point, waits out its cooldown, then bursts six
 * pooled projectiles outward in a ring and dies. SetPosition must run before StartPositioning,
 * because it fixes the target that the heading and the movement use. Projectiles leave the front
 * of myProjectiles when fired and come back at the end through ReaddProjectileInPool.
 */
using System.Collections.Generic;
using UnityEngine;
public class PurpleShip: MonoBehaviour, IShip{
	public GameObject projectile;
	public GameObject player;
	public GameObject sprite;
	public GameObject turret;
	public GameObject shootingPoint;
	
	private Vector3 placeToPosition;
	
	private bool canMove;
	private bool canShoot;
	/// <summary>
	/// Static and shared by every PurpleShip; each Awake sets it to 5.
	/// </summary>
	public static float speed;
	private float coolDown;
	private float currentCoolDown;
	
	private ShipStats myStats;
	public List<GameObject> myProjectiles;
	
	void Awake () {
		speed = 5.0f;
		coolDown = Consts.purpleShipCoolDown;
		currentCoolDown = coolDown;
		player = PlayerStats.instance.gameObject;
		projectile = this.GetComponent<ShipStats>().projectile;
		sprite = this.gameObject;
		turret = this.transform.GetChild(0).gameObject;
		myStats = this.GetComponent<ShipStats>();
		myProjectiles = new List<GameObject>();
		CreateProjectilePool();
		SetStats();
	}
	
	public void ReaddProjectileInPool(GameObject _projectile){
		myProjectiles.Add(_projectile);
	}
	
	private void CreateProjectilePool(){
		Vector3 _offScreen = new Vector3(100, 0.0f, 0.0f);
		GameObject parentObject = new GameObject("Z_My Projectiles");
		// The pool holder is parented to the ship's parent rather than to a level-wide pool
		// object.
		parentObject.transform.parent = transform.parent;
		GameObject spawnedObject;
		for(int i = 0; i < Consts.purpleShipProjectilesPool; i++){
			spawnedObject = (GameObject) Instantiate(projectile, _offScreen, Quaternion.identity);
			spawnedObject.AddComponent<PurpleProjectile>();
			spawnedObject.GetComponent<ProjectileStats>().SetMyStats(ProjectileStats.ProjectileType.purple);
			spawnedObject.SetActive(false);
			spawnedObject.transform.parent = parentObject.transform;
			myProjectiles.Add (spawnedObject);
			spawnedObject.GetComponent<ProjectileStats>().MyParent = gameObject;
		}
	}
	
	void Start () {
		player = PlayerStats.instance.gameObject;
		projectile = GetComponent<ShipStats>().projectile;
		turret.SetActive(false);
		turret.SetActive(false);
	}
	
	/// <summary>
	/// Stops firing and refills the cooldown; firing resumes only when Update sees an arrival.
	/// </summary>
	public void Reset(){
		this.currentCoolDown = coolDown;
		canShoot = false;
	}
	
	public void SetStats(){
		this.GetComponent<ShipStats>().SetMyStats(ShipStats.ShipType.purple);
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
		// Adding 180 points the ship's local down axis at the target: a target directly above
		// gives angle 0 and z = 540, the same as 180.
		Vector3 direction = placeToPosition - transform.position;
		float angle = Mathf.Atan2(direction.x, direction.y) * Mathf.Rad2Deg;
		transform.eulerAngles = new Vector3(0.0f, 0.0f, 360.0f-angle + 180);
		canMove = true;
	}
	
	public void StartShooting( ){
		Shoot();
	}
	
	public void Die(){
		
	}
	
	
	void Shoot(){
		AudioManager.instance.PlaySound(AudioManager.SoundType.mineShipShoot);
		float originX = transform.position.x - transform.localScale.x/2; //x-coordinate of the center of our circle
		float originY = transform.position.y - transform.localScale.y/2; //y-coordinate of the center of our circle
		// The radius is three times the x scale; with scale 1 at (0,0) the centre is (-0.5,-0.5),
		// and i = 1 (60°) lands at about (1.0, 2.1).
		float circleRadius = transform.localScale.x*3;
		float numberOfProjectiles = 6f;
		// Needs six pooled projectiles; with fewer, index 0 throws partway through the ring.
		for(int i = 0; i < numberOfProjectiles; i++){
			float projectileX = (originX + circleRadius*Mathf.Cos(2*Mathf.PI*i/numberOfProjectiles));//x-coordinate of ith vertex
			float projectileY = (originY + circleRadius*Mathf.Sin(2*Mathf.PI*i/numberOfProjectiles));//y-coordinate of ith vertex
			Vector3 pos = new Vector3(projectileX, projectileY, transform.position.z);
			// The direction runs from the ship's position, not from the circle's centre, so each
			// projectile flies away from the ship itself.
			Vector3 fireDirection = (pos - transform.position).normalized;
			myProjectiles[0].SetActive(true);
			myProjectiles[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);
			myProjectiles[0].transform.position = pos;
			myProjectiles[0].GetComponent<PurpleProjectile>().enabled = true;
			myProjectiles[0].GetComponent<CircleCollider2D>().enabled = true;
			myProjectiles[0].GetComponent<PurpleProjectile>().Reset();
			myProjectiles[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);
			myProjectiles[0].GetComponent<PurpleProjectile>().SetDirection(fireDirection);
			myProjectiles[0].GetComponent<ProjectileStats>().SetMyStats(ProjectileStats.ProjectileType.purple);
			LevelManager.instance.RegisterObject(myProjectiles[0]);
			myProjectiles.RemoveAt(0);
		}
		// One burst ends the ship: ShipStats.Die runs right after the ring is fired.
		GetComponent<ShipStats>().Die();
	}
	
	
	void Update () {
		if(canMove){
			transform.parent.position = Vector3.MoveTowards(transform.parent.position, placeToPosition, speed*Time.deltaTime);
			if(Mathf.Abs(transform.position.x - placeToPosition.x) < 0.1f){
				if(Mathf.Abs(transform.position.y - placeToPosition.y) < 0.1f){
					// Arrival within 0.1 on both axes stops movement, enables ShipStats and starts
					// the shooting countdown.
					GetComponent<ShipStats>().enabled = true;
					canShoot = true;
					canMove = false;
					myStats.SetNewAnimation();
				}
			}
		}
		if(canShoot){
			currentCoolDown -= Time.deltaTime;
			if(currentCoolDown < 0){
				currentCoolDown = coolDown;
				Shoot();
			}
		}
	}
}
