/*
 * Holds a ship's hit points, type and slot, and handles what the ship types share: the
 * theme-dependent look and collider, hits, death and reuse. The type chosen in SetMyStats decides
 * which ship behaviour Reset and CancelMovement switch on or off, and which animations play. A
 * fatal hit calls Die, which adds to the score, stops the behaviour, may drop a pooled bonus and
 * starts DestroyMyself. DestroyMyself frees the slot and hands the parent object back to
 * ShipManager. Reset brings a pooled ship back by subscribing it to theme changes again and
 * resetting its behaviour.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShipStats : MonoBehaviour 
{
	public int maxHp;
	public int currentHp;
	public float speed;
	/// <summary>
	/// These components are cached in Awake, and turretAnimation is read from the first child.
	/// </summary>
	tk2dSprite currentSprite; 
	tk2dSpriteAnimator currentAnimation;
	BoxCollider2D myCollider;
	tk2dSpriteAnimator turretAnimation;
	public enum ShipType
	{
		yellow,
		blue,
		green,
		purple,
		brown,
		buyHp
	}
	
	public ShipType myType;
	public GameObject projectile;
	public GameObject bonus;
	public LevelManager.Theme currentTheme;
	/// <summary>
	/// The slot taken in ShipManager. Ship behaviours set it, and DestroyMyself unregisters it by
	/// its int-cast x and y.
	/// </summary>
	public Vector3 myPosition;
	/// <summary>
	/// Scratch vector reused for both the collider size and its centre in ChangeSpriteByTheme.
	/// </summary>
	Vector2 mySize;
	
	/// <summary>
	/// Idle bonuses. Die takes index 0 when it drops one, and ReaddBonusInPool puts them back at
	/// the end.
	/// </summary>
	public List<GameObject> myBonuses;
	
	void Awake()
	{
		mySize = new Vector2 ();
		currentSprite = GetComponent<tk2dSprite>();
		currentAnimation = GetComponent<tk2dSpriteAnimator>();
		turretAnimation = transform.GetChild(0).GetComponent<tk2dSpriteAnimator>();
		myCollider = GetComponent<BoxCollider2D>();
		myBonuses = new List<GameObject> ();
		// The bonus pool is built once per ship from the bonus prefab.
		CreateBonusesPool ();
	}
	
	void Start()
	{
		currentTheme = LevelManager.instance.gameTheme;
		// The handler added here is removed in Die and added again in Reset, so a ship gets theme
		// change events only while it is alive.
		LevelManager.instance.ChangeThemeEvent+=new LevelManager.ThemeChanger(ChangeSpriteByTheme);
	}
	
	void CreateBonusesPool()
	{
		// Consts.maxShipBonusPool instances, parented under LevelManager's bonusesPoolObject and
		// inactive at x 100.
		int numberOfInstances=Consts.maxShipBonusPool;
		Vector3 newPosition = new Vector3 (100, 0, 0);
		GameObject currentInstance;
		GameObject rootObject = new GameObject ("Z_My Bonuses");
		rootObject.transform.parent = LevelManager.instance.bonusesPoolObject.transform;
		
		for(int instancesCounter=0; instancesCounter<numberOfInstances; instancesCounter++)
		{
			currentInstance = (GameObject)Instantiate(bonus,newPosition,Quaternion.identity);
			currentInstance.SetActive(false);	
			currentInstance.transform.parent = rootObject.transform;
			myBonuses.Add (currentInstance);
			// MyParent records this ship as the owner of the bonus.
			currentInstance.GetComponent<BonusClass>().MyParent = gameObject;
		}
	}
	
	public void ReaddBonusInPool(GameObject bonus)
	{
		myBonuses.Add (bonus);
	}
	
	public ShipType GetMyType()
	{
		return myType;
	}
	
	public void SetMyStats(ShipType type)
	{
		myType = type;
		
		// buyHp has no case, so for it maxHp keeps its previous value and currentHp is set to that
		// value.
		switch(type)
		{
		case ShipType.blue:
			maxHp=Consts.blueShipMaxHp;
			break;
		case ShipType.green:
			maxHp=Consts.greenShipMaxHp;
			break;
		case ShipType.purple:
			maxHp=Consts.purpleShipMaxHp;
			break;
		case ShipType.yellow:
			maxHp=Consts.yellowShipMaxHp;
			break;
		case ShipType.brown:
			maxHp=Consts.brownShipMaxHp;
			break;
		}
		// The look is refreshed for the new type before hit points are refilled.
		ChangeSpriteByTheme(currentTheme);
		currentHp = maxHp;
	}
	
	public void Die()
	{
		// Purple ships get a different sound on death.
		if (myType != ShipType.purple) 
		{
			AudioManager.instance.PlaySound(AudioManager.SoundType.explosion);
		}
		else
		{
			AudioManager.instance.PlaySound(AudioManager.SoundType.mineShipShoot);
		}
			
		PlayerStats.instance.ScoreChanged(myType);
		// The handler is removed so a theme change during the death animations cannot replace them
		// with a walk animation or sprite.
		LevelManager.instance.ChangeThemeEvent-=new LevelManager.ThemeChanger(ChangeSpriteByTheme);
		// Disabling the type's behaviour stops its Update, so the ship neither moves nor fires
		// while dying. The collider is turned off so later projectiles pass through.
		CancelMovement();
		GetComponent<BoxCollider2D>().enabled=false;
		// The coroutine runs on this component, which stays enabled. The bonus roll below happens
		// at once, in the same call.
		StartCoroutine(DestroyMyself());
		
		// Game types with no case drop nothing.
		switch(GameType.instance.gameType)
		{
		case GameType.GamePlayType.campaign:
			// Random.Range with ints leaves out its upper bound, so this gives 1 to 99. The check
			// against percentToDropBonus (50) is then about a 51% chance in campaign, and against
			// percentToDropBonusSurvival (20) in survival about 20%.
			int randomChancetoBonuses = Random.Range(1,100);
			if (randomChancetoBonuses <= Consts.percentToDropBonus) 
			{
				// Random.Range(1,10) gives 1 to 9: 1 to 3 is plusHp, 4 to 6 is minusHp and 7 to 9
				// is shield, a third each.
				int randomBonusType=Random.Range(1,10);
				
				if(randomBonusType <=3)
				{
					// The bonus appears where the ship died and is handed to LevelManager before
					// it leaves the pool.
					myBonuses[0].SetActive(true);
					myBonuses[0].GetComponent<BoxCollider2D>().enabled=true;
					myBonuses[0].transform.position = transform.position;
					myBonuses[0].GetComponent<BonusClass>().SetMyType(BonusClass.BonusType.plusHp);					
					LevelManager.instance.AddBonus(myBonuses[0]);
					myBonuses.RemoveAt(0);
				}
				else if(randomBonusType <=6)
				{
					myBonuses[0].SetActive(true);
					myBonuses[0].GetComponent<BoxCollider2D>().enabled=true;
					myBonuses[0].transform.position = transform.position;
					myBonuses[0].GetComponent<BonusClass>().SetMyType(BonusClass.BonusType.minusHp);
					LevelManager.instance.AddBonus(myBonuses[0]);
					myBonuses.RemoveAt(0);
				}
				else
				{
					myBonuses[0].SetActive(true);
					myBonuses[0].GetComponent<BoxCollider2D>().enabled=true;
					myBonuses[0].transform.position = transform.position;	
					myBonuses[0].GetComponent<BonusClass>().SetMyType(BonusClass.BonusType.shield);				
					LevelManager.instance.AddBonus(myBonuses[0]);
					myBonuses.RemoveAt(0);
				}
			}
			break;
		case GameType.GamePlayType.survival:
			// The same roll as in campaign but with the survival threshold. The type split is
			// identical.
			int randomChancetoBonusesSurvival = Random.Range(1,100);
			if (randomChancetoBonusesSurvival <= Consts.percentToDropBonusSurvival) 
			{
				int randomBonusType=Random.Range(1,10);
				
				if(randomBonusType <=3)
				{
					myBonuses[0].SetActive(true);
					myBonuses[0].GetComponent<BoxCollider2D>().enabled=true;
					myBonuses[0].transform.position = transform.position;
					myBonuses[0].GetComponent<BonusClass>().SetMyType(BonusClass.BonusType.plusHp);					
					LevelManager.instance.AddBonus(myBonuses[0]);
					myBonuses.RemoveAt(0);
				}
				else if(randomBonusType <=6)
				{
					myBonuses[0].SetActive(true);
					myBonuses[0].GetComponent<BoxCollider2D>().enabled=true;
					myBonuses[0].transform.position = transform.position;
					myBonuses[0].GetComponent<BonusClass>().SetMyType(BonusClass.BonusType.minusHp);
					LevelManager.instance.AddBonus(myBonuses[0]);
					myBonuses.RemoveAt(0);
				}
				else
				{
					myBonuses[0].SetActive(true);
					myBonuses[0].GetComponent<BoxCollider2D>().enabled=true;
					myBonuses[0].transform.position = transform.position;	
					myBonuses[0].GetComponent<BonusClass>().SetMyType(BonusClass.BonusType.shield);					
					LevelManager.instance.AddBonus(myBonuses[0]);
					myBonuses.RemoveAt(0);
				}
			}
			break;
		}
	
	}
	
	/// <summary>
	/// Undoes Die for a pooled ship. It reactivates the object, turns the collider back on,
	/// subscribes to theme changes again and re-enables the behaviour for the type. Green is only
	/// re-enabled, with no Reset call, and buyHp matches no case.
	/// </summary>
	public void Reset()
	{
		gameObject.SetActive (true);
		myCollider.enabled = true;
		LevelManager.instance.ChangeThemeEvent+=new LevelManager.ThemeChanger(ChangeSpriteByTheme);
		switch(myType)
		{
		case ShipType.blue:
			GetComponent<BlueShip>().enabled=true;
			GetComponent<BlueShip>().Reset();
			break;	
		case ShipType.green:
			GetComponent<GreenShip>().enabled=true;
			break;	
		case ShipType.purple:
			GetComponent<PurpleShip>().enabled=true;
			GetComponent<PurpleShip>().Reset();
			break;
		case ShipType.brown:
			GetComponent<BrownShip>().enabled=true;
			GetComponent<BrownShip>().Reset();
			break;
		case ShipType.yellow:
			GetComponent<YellowShip>().enabled=true;
			GetComponent<YellowShip>().Reset();
			break;
		}
	}
	
	void GoIntoParentPool()
	{
		// The pooled unit is the parent object, filed under this ship's type.
		ShipManager.instance.ReaddShipIntoPool(myType, gameObject.transform.parent.gameObject);
	}
	
	void CancelMovement()
	{
		switch(myType)
		{
		case ShipType.blue:
			GetComponent<BlueShip>().enabled=false;
			break;	
		case ShipType.green:
			GetComponent<GreenShip>().enabled=false;
			break;	
		case ShipType.purple:
			GetComponent<PurpleShip>().enabled=false;
			break;
		case ShipType.brown:
			GetComponent<BrownShip>().enabled=false;
			break;
		case ShipType.yellow:
			GetComponent<YellowShip>().enabled=false;
			break;
		}	
	}
	
	private IEnumerator DestroyMyself()
	{
		// Brown and purple have no turret death animation.
		switch(myType)
		{
		case ShipType.blue:
			currentAnimation.Play ("ship1_body_death");
			turretAnimation.Play("ship1_gun_death");
			break;	
		case ShipType.green:
			currentAnimation.Play ("ship2_body_death");
			turretAnimation.Play("ship2_gun_death");
			break;	
		case ShipType.brown:
			currentAnimation.Play ("ship3_body_death");
			break;
		case ShipType.purple:
			currentAnimation.Play ("ship4_body_death");
			break;
		case ShipType.yellow:
			currentAnimation.Play ("ship5_body_death");
			turretAnimation.Play ("ship5_gun_death");
			break;
		}		
		
		// The death animation plays for 0.3 s and the explosion for 0.8 s, so the ship is
		// deactivated 1.1 s after Die.
		yield return new WaitForSeconds(.3f);
		
		// Both themes play the same explosion. A theme with no case keeps the death animation
		// running.
		switch(LevelManager.instance.gameTheme)
		{
		case LevelManager.Theme.theme1:		
			currentAnimation.Play ("explosion_enemy");	
			break;
		case LevelManager.Theme.theme2:		
			currentAnimation.Play ("explosion_enemy");	
			break;
		}
		
		yield return new WaitForSeconds(.8f);
		// The object is deactivated first. Then its slot and its parent's registration with
		// LevelManager are released, and the parent goes back to the pool.
		gameObject.SetActive(false);
		ShipManager.instance.UnregisterPosition((int)myPosition.x,(int)myPosition.y);
		LevelManager.instance.UnregisterObject(transform.parent.gameObject);
		GoIntoParentPool();
	}
	
	/// <summary>
	/// The current theme is reapplied each time the object becomes active, including when Reset
	/// reactivates a pooled ship.
	/// </summary>
	void OnEnable()
	{
		ChangeSpriteByTheme(LevelManager.instance.gameTheme);
	}
	
	public void ChangeSpriteByTheme(LevelManager.Theme theme)
	{
		// In theme1 the collider gets a size and centre for each type and a walk animation plays.
		// In theme2 only the size changes and a static sprite is set, so the centre keeps whatever
		// value it last had.
		switch(theme)
		{
		case LevelManager.Theme.theme1:
			switch(myType)
			{
			case ShipType.blue:
				mySize.x = 1.5f;
				mySize.y = 2f;
				GetComponent<BoxCollider2D>().size = mySize;
				mySize.x = 0f;
				mySize.y = .3f;
				GetComponent<BoxCollider2D>().center= mySize;
				currentAnimation.Play ("ship1_walk");
				break;
			case ShipType.green:
				
				mySize.x = 1.75f;
				mySize.y = 1.8f;
				GetComponent<BoxCollider2D>().size = mySize;
				mySize.x = 0f;
				mySize.y = .3f;
				GetComponent<BoxCollider2D>().center= mySize;
				currentAnimation.Play ("ship2_walk");
				break;
			case ShipType.purple:
				mySize.x = 2f;
				mySize.y = 2f;
				GetComponent<BoxCollider2D>().size = mySize;
				mySize.x = 0f;
				mySize.y = -.5f;
				GetComponent<BoxCollider2D>().center= mySize;
				currentAnimation.Play ("ship4_walk");
				break;
			case ShipType.brown:
				mySize.x = 2f;
				mySize.y = 2f;
				GetComponent<BoxCollider2D>().size = mySize;
				mySize.x = 0f;
				mySize.y = .3f;
				GetComponent<BoxCollider2D>().center= mySize;
				currentAnimation.Play ("ship3_walk");
				break;
			case ShipType.yellow:
				mySize.x = 2.5f;
				mySize.y = 2.5f;
				GetComponent<BoxCollider2D>().size = mySize;
				mySize.x = 0f;
				mySize.y = .3f;
				GetComponent<BoxCollider2D>().center= mySize;
				currentAnimation.Play ("ship5_walk");
				break;
			}
			break;
		case LevelManager.Theme.theme2:
			switch(myType)
			{
			case ShipType.blue:
				GetComponent<BoxCollider2D>().size = new Vector2(2.2f,1.5f);
				currentSprite.SetSprite("theme3_ship1");
				break;
			case ShipType.green:
				GetComponent<BoxCollider2D>().size = new Vector2(2.2f,1.5f);
				currentSprite.SetSprite("theme3_ship2");
				break;
			case ShipType.purple:
				GetComponent<BoxCollider2D>().size = new Vector2(2.2f,1.5f);
				currentSprite.SetSprite("theme3_ship3");
				break;
			case ShipType.brown:
				GetComponent<BoxCollider2D>().size = new Vector2(2.2f,1.5f);
				currentSprite.SetSprite("theme3_ship4");
				break;
			case ShipType.yellow:
				GetComponent<BoxCollider2D>().size = new Vector2(2.2f,2.4f);
				currentSprite.SetSprite("theme3_ship5");
				break;
			}
			break;
		}
		
		// The theme is recorded even when the theme or type matched no case.
		currentTheme = theme;
	}
	
	public void SetNewAnimation()
	{
		// BlueShip calls this on arrival. Brown keeps its current animation, and green goes on
		// walking.
		switch(myType)
		{
		case ShipType.blue:
			currentAnimation.Play ("ship1_idle");
			break;
		case ShipType.green:
			currentAnimation.Play ("ship2_walk");
			break;
		case ShipType.purple:
			currentAnimation.Play ("ship4_idle");
			break;
		case ShipType.brown:
			break;
		case ShipType.yellow:
			currentAnimation.Play ("ship5_idle");
			break;
		}
	}
	
	void OnTriggerEnter2D(Collider2D myTrigger)
	{
		if (myTrigger.CompareTag("Enemy")) 
		{
			// A projectile with canHit false is ignored completely and is not told to die.
			if(myTrigger.GetComponent<ProjectileStats>().canHit==true)
			{
				if(myTrigger.GetComponent<ProjectileStats>().myType != ProjectileStats.ProjectileType.BIG)
				{
					// A normal projectile costs one hit point, and the ship dies only when the
					// count reaches exactly zero. With maxHp 3, the third hit kills.
					currentHp --;
					if(currentHp==0)
					{
						Die ();
					}
					// The projectile is told to die after the ship's own hit has been handled.
					myTrigger.GetComponent<ProjectileStats>().Die();		
				}
				else
				{
					// A BIG projectile kills outright, whatever hit points remain.
					Die();
					myTrigger.GetComponent<ProjectileStats>().Die();
				}
			}
		}
	}
}
