/*
 * Keeps the player's health, score, bonus multiplier and shield timer, and turns trigger contacts
 * into damage, healing or shields. An enemy-tagged contact is scaled by projectile type and
 * difficulty and always destroys the projectile; a bonus-tagged one goes through ApplyBonus. When
 * health reaches zero, Die freezes the player and calls LevelManager.GameOver one second later.
 * The first instance to wake becomes the static instance that projectiles aim at.
 */
using UnityEngine;
using System.Collections;

public class PlayerStats : MonoBehaviour {

	public float maxHp;
	public float currentHp;

	/// <summary>
	/// Awake starts this at 0, so its own ScoreChanged call adds nothing and only raises it; every
	/// unshielded enemy hit drops it back to 1.
	/// </summary>
	public int bonusMultiplier;

	public static int score;


	public bool invulnerable;
	public float invulnerableTime;
	/// <summary>
	/// Wraps the same field; Update treats only values above or below zero as active or expired, so
	/// exactly zero changes nothing.
	/// </summary>
	public float InvulnerableTime 
	{
		get { return invulnerableTime; } 
		set { invulnerableTime = value; }
	}
	
	public static PlayerStats instance;

	public UISlider hpLabel;
	public UILabel currentLevelLabel;
	public UILabel currentCurrencyLabel;
	public UILabel bonusLabel;
	public UILabel scoreLabel;


	public GameObject glow;

	public tk2dSprite currentSprite;
	public tk2dSpriteAnimator currentAnimation;

	public GameObject invulnerableObject;

	public DualJoystickMovement movement;

	void Awake ()
	{

		SetCoords ();

		bonusMultiplier = 0;
	
		if (instance == null) 
		{
			instance = this;

		}



		maxHp = Consts.playerMaxHp;
		currentHp = maxHp;
				
		score = 0;
	
		// With the multiplier at 0 this adds yellowScore × 0 to the score, then raises the
		// multiplier and fills both labels.
		ScoreChanged (ShipStats.ShipType.yellow);
		// The literal 0 binds to the int overload, so no hit sound plays; this only sets the
		// health slider to 1.
		HpChanged (0);

		currentSprite = (transform.GetChild (0).gameObject.GetComponent<tk2dSprite> ());
		currentAnimation = (transform.GetChild (0).gameObject.GetComponent<tk2dSpriteAnimator> ());

		
		movement = GetComponent<DualJoystickMovement> ();
		
		InvulnerableTime = 0;

		SetMovement ();

		movement.Up ();
	}

	void SetCoords ()
	{
		// Uses the x of the camera's first world corner, pulled 2 units inward and truncated, then
		// mirrored about x = 0: a corner at -9.5 gives minX -7 and maxX 7. ProjectileStats kills
		// projectiles that leave this range.
		Consts.maxX = - (int)(NGUITools.GetWorldCorners (Camera.main) [0].x + 2);
		Consts.minX = (int)(NGUITools.GetWorldCorners (Camera.main) [0].x + 2);
	}

	void SetMovement ()
	{
		switch (GameType.instance.gameDificulty) 
		{

		case GameType.Dificulty.easy:
			// The speed is stored negated; ChangeSpeed keeps subtracting from this value.
			movement.playerSpeed = -Consts.initialSpeedEasy;
			break;
		case GameType.Dificulty.medium:

			movement.playerSpeed = -Consts.initialSpeedMedium;

			break;
		case GameType.Dificulty.hard:

			movement.playerSpeed = -Consts.initialSpeedHard;

			break;
		}
	}
	// Use this for initialization
	void Start () 
	{
		// timeScale is global, so this sets normal speed for everything, including the one-second
		// WaitForSeconds in DestroyMyself.
		Time.timeScale = 1;
		ChangeSpriteByTheme (LevelManager.instance.gameTheme);

		LevelManager.instance.ChangeThemeEvent += ChangeSpriteByTheme;

		ScaleSpeed ();
	}

	void ScaleSpeed ()
	{
		// Replays one IncreaseSpeed per level before the selected one: level 3 calls it twice, and
		// level 1 or lower not at all.
		for (int i = 0; i < GameType.instance.selectedLevel - 1; i++) 
		{
			LevelManager.instance.IncreaseSpeed();
		}
	}

	public void ChangeSpeed ()
	{
		switch (GameType.instance.gameDificulty) 
		{

		case GameType.Dificulty.easy:
			movement.playerSpeed -= Consts.easySpeedBonus;
			break;
		case GameType.Dificulty.medium:
			
			movement.playerSpeed -= Consts.mediumSpeedBonus;
			
			break;
		case GameType.Dificulty.hard:
			
			movement.playerSpeed -= Consts.hardSpeedBonus;
			
			break;
		}
	
	}
	public void ResetMovement ()
	{
		movement.enabled = true;
		movement.left = movement.right = movement.up = movement.down = false;

		movement.direction = Vector3.zero;
		
		LevelManager.instance.joysticks.SetActive(true);
		movement.rightLeftJoystick.speed = Vector2.one;
		movement.upDownJoystick.speed = Vector2.one;
		
		transform.position = new Vector3(0,0,-10);
		
		movement.Up ();
	}



	public void StopMovement ()
	{
		// Zeroes both joysticks and hides them before clearing the flags and disabling the script.
		movement.rightLeftJoystick.speed = Vector2.zero;
		movement.upDownJoystick.speed = Vector2.zero;
		LevelManager.instance.joysticks.SetActive(false);
		
		movement.left = movement.right = movement.up = movement.down = false;
		movement.direction = Vector3.zero;

		movement.enabled = false;
	}
	public void ChangeSpriteByTheme (LevelManager.Theme theme)
	{
		// theme1 plays the walking clip, theme2 shows it as a single sprite, and any other theme
		// leaves the sprite as it is.
		switch (theme) 
		{
		case LevelManager.Theme.theme1:

			currentAnimation.Play("player_walk");
			break;
		case LevelManager.Theme.theme2:

			currentSprite.SetSprite("player_walk");
			break;
		}
	}

	public void BonusChanged ()
	{
		bonusLabel.text = bonusMultiplier + "X ";
	}
	
	public void ScoreChanged (ShipStats.ShipType shipType)
	{
		// Points are the type's constant times the multiplier before it is raised: at multiplier
		// 3, a yellow kill adds yellowScore × 3, then the multiplier becomes 4 if it is still
		// below Consts.maxBonus.
		switch (shipType) 
		{
		case ShipStats.ShipType.blue:
			score += Consts.blueAndGreenScore * bonusMultiplier;
			break;
		case ShipStats.ShipType.green:
			score += Consts.blueAndGreenScore * bonusMultiplier;
			break;
		case ShipStats.ShipType.purple:
			score += Consts.brownAndPurpleScore * bonusMultiplier;
			break;
		case ShipStats.ShipType.brown:
			score += Consts.brownAndPurpleScore * bonusMultiplier;
			break;
		case ShipStats.ShipType.yellow:
			score += Consts.yellowScore * bonusMultiplier;
			break;
		case ShipStats.ShipType.buyHp:
			// buyHp is a flat 500 cost with no floor, so the score can go negative, and it does
			// not raise the multiplier.
			score -= 500;
			break;
		}

		if (bonusMultiplier < Consts.maxBonus && shipType != ShipStats.ShipType.buyHp)
		{
			bonusMultiplier ++;
		}
		scoreLabel.text = "Score: " + score;
		BonusChanged ();
	}

	public void HpChanged (ProjectileStats.ProjectileType projectileType)
	{
		// The hit sound plays for every type, before the damage is chosen.
		AudioManager.instance.PlaySound (AudioManager.SoundType.hit);
		// Blue, green and yellowAndBlue share the blue-and-green damage for the difficulty, purple
		// and brown share theirs, yellow has its own, and BIG takes a flat bigDamage at any
		// difficulty and zeroes the shield timer.
		switch (projectileType) 
		{
		case ProjectileStats.ProjectileType.blue:
			switch(GameType.instance.gameDificulty)
			{
			case GameType.Dificulty.easy:
					currentHp -= Consts.blueAndGreenDamage;
				break;
			case GameType.Dificulty.medium:
					currentHp -= Consts.blueAndGreenDamageMedium;
				break;
				case GameType.Dificulty.hard:
					currentHp -= Consts.blueAndGreenDamageHard;
				break;
			}
			break;
		case ProjectileStats.ProjectileType.green:
			switch(GameType.instance.gameDificulty)
			{
			case GameType.Dificulty.easy:
					currentHp -= Consts.blueAndGreenDamage;
				break;
			case GameType.Dificulty.medium:
					currentHp -= Consts.blueAndGreenDamageMedium;
				break;
			case GameType.Dificulty.hard:
					currentHp -= Consts.blueAndGreenDamageHard;
				break;
			}
			break;
		case ProjectileStats.ProjectileType.purple:
			switch(GameType.instance.gameDificulty)
			{
			case GameType.Dificulty.easy:
					currentHp -= Consts.brownAndPurpleDamage;
				break;
			case GameType.Dificulty.medium:
					currentHp -= Consts.brownAndPurpleDamageMedium;
				break;
				case GameType.Dificulty.hard:
					currentHp -= Consts.brownAndPurpleDamageHard;
				break;
			}
			break;
		case ProjectileStats.ProjectileType.brown:
			switch(GameType.instance.gameDificulty)
			{
			case GameType.Dificulty.easy:
					currentHp -= Consts.brownAndPurpleDamage;
				break;
			case GameType.Dificulty.medium:
					currentHp -= Consts.brownAndPurpleDamageMedium;
				break;
				case GameType.Dificulty.hard:
					currentHp -= Consts.brownAndPurpleDamageHard;
				break;
			}
			break;
		case ProjectileStats.ProjectileType.yellow:
			switch(GameType.instance.gameDificulty)
			{
			case GameType.Dificulty.easy:
					currentHp -= Consts.yellowDamage;
				break;
			case GameType.Dificulty.medium:
					currentHp -= Consts.yellowDamageMedium;
				break;
				case GameType.Dificulty.hard:
					currentHp -= Consts.yellowDamageHard;
				break;
			}
			break;
		case ProjectileStats.ProjectileType.yellowAndBlue:
			switch(GameType.instance.gameDificulty)
			{
			case GameType.Dificulty.easy:
					currentHp -= Consts.blueAndGreenDamage;
				break;
			case GameType.Dificulty.medium:
					currentHp -= Consts.blueAndGreenDamageMedium;
				break;
				case GameType.Dificulty.hard:
					currentHp -= Consts.blueAndGreenDamageHard;
				break;
			}
			break;
		case ProjectileStats.ProjectileType.BIG:
			currentHp -= Consts.bigDamage;
			InvulnerableTime = 0;
			break;
		}

		// Only the upper bound is clamped; reaching zero or below is handled by the callers, which
		// check currentHp and call Die.
		if (currentHp > maxHp) 
		{
			currentHp = maxHp;
		}

		hpLabel.value = currentHp / maxHp;
	
	}

	public void HpChanged (int _value)
	{
		// Positive values damage and negative ones heal: at 98 of 100, HpChanged(-5) gives 103,
		// which the clamp cuts to 100.
		currentHp -= _value;
		
		if (currentHp > maxHp) 
		{
			currentHp = maxHp;
		}
		
		hpLabel.value = currentHp / maxHp;
		
	}

	public void Die ()
	{

		AudioManager.instance.PlaySound (AudioManager.SoundType.explosion);
		StartCoroutine (DestroyMyself ());
	}

	IEnumerator DestroyMyself ()
	{

		switch (LevelManager.instance.gameTheme) 
		{
		case LevelManager.Theme.theme1:
			currentAnimation.Play ("explosion_player");
			break;
		case LevelManager.Theme.theme2:
			currentAnimation.Play ("theme3_explosion_player");
			break;
		}

		// Movement and the collider go off at once, so the dying player can neither move nor take
		// more hits during the one-second explosion.
		DisableMovement ();
		gameObject.GetComponent<PolygonCollider2D> ().enabled = false;
		yield return new WaitForSeconds (1.0f);
		
		gameObject.transform.GetChild(0).gameObject.SetActive(false);
		
		
		LevelManager.instance.GameOver ();
	}

	void DisableMovement ()
	{
		switch (LevelManager.instance.gameControll) 
		{
		case LevelManager.Controll.singleJoystick:
			GetComponent<SingleJoystickMovement>().enabled = false;
			break;
		case LevelManager.Controll.dualJoystick:
			GetComponent<DualJoystickMovement>().enabled = false;
			break;
		}
	}

	void EnableMovement ()
	{
		switch (LevelManager.instance.gameControll) 
		{
		case LevelManager.Controll.singleJoystick:
			GetComponent<SingleJoystickMovement>().enabled = true;
			break;
		case LevelManager.Controll.dualJoystick:
			GetComponent<DualJoystickMovement>().enabled = true;
			break;
		}
	}
	public void ResetHp ()
	{
		currentHp = maxHp;
		hpLabel.value = currentHp / maxHp;

	}

	void ResetScore ()
	{
		score = 0;
		bonusMultiplier = 1;
		scoreLabel.text = "Score: " + score;
		BonusChanged ();
	}
	/// <summary>
	/// Undoes what DestroyMyself switched off: children 0 and 1, the collider and movement come
	/// back, health is full and the multiplier is 1. The score is left as it is.
	/// </summary>
	public void Reset ()
	{

		currentHp = maxHp;
		
		ResetHp ();
		
		bonusMultiplier = 1;
		

		BonusChanged ();

		gameObject.transform.GetChild (1).gameObject.SetActive (true);
		gameObject.transform.GetChild(0).gameObject.SetActive(true);
		
		gameObject.GetComponent<PolygonCollider2D> ().enabled = true;
		gameObject.transform.GetChild(0).gameObject.SetActive(true);

		ChangeSpriteByTheme (LevelManager.instance.gameTheme);

		EnableMovement ();
	
	
		
	}


	void OnTriggerEnter2D (Collider2D myTrigger)
	{
		
		if (myTrigger.transform.tag == "Enemy")
		{

			// While shielded, no damage is taken and the multiplier survives, but the projectile
			// below is destroyed either way.
			if (!invulnerable)
			{
				bonusMultiplier = 1;
				BonusChanged ();
				// Every Enemy-tagged collider must carry ProjectileStats.
				HpChanged (myTrigger.GetComponent<ProjectileStats>().myType);
			
			}


			
			LevelManager.instance.UnregisterObject(myTrigger.gameObject);
			myTrigger.GetComponent<ProjectileStats>().Die ();

			
			if (currentHp <= 0)
			{
				Die ();
			}
			
		}
		if (myTrigger.transform.tag == "Bonus")
		{

			ApplyBonus(myTrigger.GetComponent<BonusClass>().MyType, myTrigger.gameObject);
		}
	}

	void ApplyBonus (BonusClass.BonusType bonusType, GameObject bonusObject)
	{
		switch (bonusType) 
		{
		case BonusClass.BonusType.plusHp:
			AudioManager.instance.PlaySound (AudioManager.SoundType.powerUpPlus);
			// A negative value heals through the int overload, capped at maxHp.
			HpChanged (-5);
			break;
		case BonusClass.BonusType.minusHp:
			AudioManager.instance.PlaySound (AudioManager.SoundType.powerUpMinus);
			HpChanged (5);
			if (currentHp <= 0)
			{
				Die ();
			}
			break;
		case BonusClass.BonusType.shield:
			AudioManager.instance.PlaySound (AudioManager.SoundType.powerUpShield);
			InvulnerableTime = 5f;
			break;
		}

		// The collider goes off before BonusTaken so the same pickup cannot trigger again.
		bonusObject.GetComponent<BoxCollider2D> ().enabled = false;
		bonusObject.GetComponent<BonusClass> ().BonusTaken (bonusType);
		LevelManager.instance.RemoveBonus (bonusObject);
	}


	void ShowInvulnerabilityShield ()
	{
		invulnerableObject.SetActive (true);
		switch (LevelManager.instance.gameTheme) 
		{
		case LevelManager.Theme.theme1:
			invulnerableObject.GetComponent<tk2dSpriteAnimator>().Play ("Bonus_shield_active");
			break;
		case LevelManager.Theme.theme2:
			invulnerableObject.GetComponent<tk2dSpriteAnimator>().Play ("Bonus_shield_active");
			break;
		}

	}

	void Update ()
	{

		// While the timer is positive, it counts down and the shield is shown each frame; once it
		// drops below zero, the shield hides and hits count again.
		if (InvulnerableTime > 0) 
		{
			InvulnerableTime -= Time.deltaTime;
			invulnerable = true;
			ShowInvulnerabilityShield();
		}

		if (InvulnerableTime < 0) 
		{
			invulnerable = false;
			invulnerableObject.SetActive (false);
		}
	}
}
