/*
 * Runs the shared life cycle of a pooled enemy projectile. While alive, it reapplies the sprite
 * and trail for the current theme and its type every frame, counts down a grace period before
 * canHit turns on, and dies once it leaves the Consts bounds. Die, called here, by the movement
 * scripts on timeout or by PlayerStats on contact, disables the collider, trails and movement
 * script, then plays the explosion. One second later it returns the object to the pool of the ship
 * in MyParent and deactivates it.
 */
using UnityEngine;
using System.Collections;

public class ProjectileStats : MonoBehaviour {



	/// <summary>
	/// Set through MyParent; GoIntoParentPool needs this object to carry the ship script that
	/// matches myType.
	/// </summary>
	GameObject myParent;
	tk2dSprite currentSprite;
	
	tk2dSpriteAnimator currentAnimation;
	
	public TrailRenderer theme1Trail;
	public TrailRenderer theme2Trail;

	
	public enum ProjectileType  {blue, green, purple, brown, yellow, yellowAndBlue, BIG };

	public ProjectileType myType;

	public float dontHitShip;
	public bool canHit;
	/// <summary>
	/// Stops the per-frame sprite refresh in Update once dying, so SetSprite does not replace the
	/// explosion clip.
	/// </summary>
	public bool dead;

	public GameObject MyParent {
		get {
			return myParent;
		}
		set {
			myParent = value;
		}
	}

	void Awake ()
	{


		dead = false;

		currentAnimation = GetComponent<tk2dSpriteAnimator> ();
		currentSprite = GetComponent<tk2dSprite> ();

		// Child 0 must hold the theme1 trail and child 1 the theme2 trail.
		theme1Trail = transform.GetChild (0).GetComponent<TrailRenderer> ();
		theme2Trail = transform.GetChild (1).GetComponent<TrailRenderer> ();
	}

	// Use this for initialization
	void Start () 
	{
		dontHitShip = Consts.dontHitShip;
		canHit = false;

		// Start runs once per object, so after Die removes this handler, a reused projectile
		// follows theme changes only through Update and OnEnable.
		LevelManager.instance.ChangeThemeEvent += ChangeSpriteByTheme;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!dead)
		{
			if (!GetComponent<tk2dSprite>().enabled)
			{
				GetComponent<tk2dSprite>().enabled = true;
			}

			ChangeSpriteByTheme (LevelManager.instance.gameTheme);
		}

		// minX and maxX come from PlayerStats.SetCoords.
		if (transform.position.y > Consts.maxY || transform.position.y < Consts.minY || transform.position.x < Consts.minX || transform.position.x > Consts.maxX)
		{	
			Die();
		}


		if (dontHitShip > 0)
		{
			dontHitShip -= Time.deltaTime;
		}
		// A timer of exactly zero leaves canHit unchanged.
		if (dontHitShip < 0)
		{
			canHit = true;
		}
	}

	public void SetMyStats (ProjectileType type)
	{
		// The type must be set before the sprite pick; it also decides which movement script
		// CancelMovement stops and which pool takes the object back.
		myType = type;

		ChangeSpriteByTheme (LevelManager.instance.gameTheme);
	}


	void OnEnable ()
	{

		// Rearms a reused projectile: the grace period, the visible sprite and the theme look
		// start over before dead is cleared.
		canHit = false;
		dontHitShip = Consts.dontHitShip;
		GetComponent<tk2dSprite>().enabled = true;

		ChangeSpriteByTheme (LevelManager.instance.gameTheme);


		dead = false;
	}



	public void Die ()
	{

		
		// dead is set first so Update stops refreshing the sprite before the explosion starts; the
		// collider is switched off below so the projectile hits nothing while exploding.
		dead = true;

		LevelManager.instance.UnregisterObject (gameObject);
		LevelManager.instance.ChangeThemeEvent -= ChangeSpriteByTheme;

		GetComponent<CircleCollider2D> ().enabled = false;

		theme1Trail.enabled = false;
		theme2Trail.enabled = false;
		CancelMovement ();




		StartCoroutine (DestroyMyself ());
		
	}
	IEnumerator DestroyMyself ()
	{

		switch (LevelManager.instance.gameTheme) 
		{
			case LevelManager.Theme.theme1:
				currentAnimation.Play ("explosion_projectile");
				break;
			case LevelManager.Theme.theme2:
				currentAnimation.Play ("explosion_projectile");
				break;
		}
		yield return new WaitForSeconds (1.0f);

		GoIntoParentPool ();
		
	}

	void GoIntoParentPool ()
	{


		// yellowAndBlue returns to YellowShip's second pool and BIG to BlueShip's second pool; the
		// other types go to their own ship's pool. Deactivation follows the hand-back.
		switch (myType) 
		{
		case ProjectileType.blue:
			MyParent.GetComponent<BlueShip> ().ReaddProjectileInPool (gameObject);
			break;
		case ProjectileType.green:
			MyParent.GetComponent<GreenShip> ().ReaddProjectileInPool (gameObject);
			break;
		case ProjectileType.yellow:
			MyParent.GetComponent<YellowShip> ().ReaddProjectileInPool (gameObject);
			break;
			case ProjectileType.brown:
			MyParent.GetComponent<BrownShip> ().ReaddProjectileInPool (gameObject);
			break;
		case ProjectileType.purple:
				MyParent.GetComponent<PurpleShip>().ReaddProjectileInPool (gameObject);
				break;
		case ProjectileType.yellowAndBlue:
				MyParent.GetComponent<YellowShip>().ReaddProjectileInPool2 (gameObject);
				break;
		case ProjectileType.BIG:

				MyParent.GetComponent<BlueShip>().ReaddProjectileInPool2 (gameObject);
				break;
		}

		gameObject.SetActive(false);
	}


	void CancelMovement ()
	{
		// blue, green and yellowAndBlue move with BlueProjectile, purple and brown with
		// PurpleProjectile, yellow with YellowProjectile and BIG with BigProjectile; the object
		// must carry the script for its type.
		switch (myType) 
		{
		case ProjectileType.blue:
				GetComponent<BlueProjectile>().enabled = false;
				break;
		case ProjectileType.green:
				GetComponent<BlueProjectile>().enabled = false;
				break;
		case ProjectileType.purple:
				GetComponent<PurpleProjectile>().enabled = false;
				break;
		case ProjectileType.brown:
				GetComponent<PurpleProjectile>().enabled = false;
				break;
		case ProjectileType.yellow:
				GetComponent<YellowProjectile>().enabled = false;
				break;
		case ProjectileType.yellowAndBlue:
				GetComponent<BlueProjectile>().enabled = false;
				break;
		case ProjectileType.BIG:
				GetComponent<BigProjectile>().enabled = false;
				break;
		}

		
	}


	public void ChangeSpriteByTheme (LevelManager.Theme theme)
	{
		// Each theme enables exactly one of the two trails; only theme2 sets trail widths, and
		// sprites are picked by collection index.
		switch (theme) 
		{
		case LevelManager.Theme.theme1:
			theme1Trail.enabled = true;
			theme2Trail.enabled = false;
			switch (myType) 
			{
			case ProjectileType.blue:
					currentSprite.SetSprite(43);

					break;
			case ProjectileType.brown:
					currentSprite.SetSprite(43);
					break;
			case ProjectileType.green:
					currentSprite.SetSprite(43);
					break;
			case ProjectileType.purple:
					currentSprite.SetSprite(43);
					break;
			case ProjectileType.BIG:
					currentSprite.SetSprite(42);
					break;
			case ProjectileType.yellow:
					currentSprite.SetSprite(43);
					break;
			case ProjectileType.yellowAndBlue:
					currentSprite.SetSprite(43);
					break;
			}
			break;
		case LevelManager.Theme.theme2:
			theme1Trail.enabled = false;
			theme2Trail.enabled = true;

			switch (myType) 
			{
			case ProjectileType.blue:
					currentSprite.SetSprite(13);
					theme2Trail.startWidth = 0.5f;
					theme2Trail.endWidth = 0.5f;
					break;
			case ProjectileType.brown:
					currentSprite.SetSprite(13);
					theme2Trail.startWidth = 0.5f;
					theme2Trail.endWidth = 0.5f;
					break;
			case ProjectileType.green:
					currentSprite.SetSprite(13);
					theme2Trail.startWidth = 0.5f;
					theme2Trail.endWidth = 0.5f;
					break;
			case ProjectileType.purple:
					currentSprite.SetSprite(13);
					theme2Trail.startWidth = 0.5f;
					theme2Trail.endWidth = 0.5f;
					break;
			case ProjectileType.BIG:
					currentSprite.SetSprite(115);
					theme2Trail.startWidth = 0.25f;
					theme2Trail.endWidth = 0.25f;
					break;
			case ProjectileType.yellow:
					currentSprite.SetSprite(48);
					theme2Trail.startWidth = 0.5f;
					theme2Trail.endWidth = 0.3f;
					break;
			case ProjectileType.yellowAndBlue:
					currentSprite.SetSprite(13);
					theme2Trail.startWidth = 0.5f;
					theme2Trail.endWidth = 0.5f;
					break;
			}
			break;
		}
	}
}
