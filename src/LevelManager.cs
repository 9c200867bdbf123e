using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs the levels: raises each level's theme, has ShipManager send its wave, keeps the ships and
/// projectiles alive on the field, ends the level when they are all gone and handles the game over.
/// </summary>
public class LevelManager : MonoBehaviour
{
	public static LevelManager instance;

	public enum Theme
	{
		theme1,
		theme2
	}

	public delegate void ThemeChanger(Theme theme);
	public event ThemeChanger ChangeThemeEvent;
	public Theme gameTheme;

	public enum Controll
	{
		singleJoystick,
		dualJoystick
	}

	public Controll gameControll = Controll.dualJoystick;

	public GameObject projectilesPoolObject, bonusesPoolObject, watchAdButton, nextLevelCampaignPanel, joysticks;
	public LP_AdsManager adsManager;
	public LP_Gems gemsManager;

	/// <summary>
	/// Static, so the count outlives the scene load that the watch-ad button starts.
	/// </summary>
	static int gameOversCounter;

	List<GameObject> registeredObjects;
	List<GameObject> bonusesOnField;

	void Awake()
	{
		instance = this;
		registeredObjects = new List<GameObject>();
		bonusesOnField = new List<GameObject>();
	}

	void Start()
	{
		StartCoroutine(StartLevel());
	}

	/// <summary>
	/// Waits for the end of the frame, so every script's Start has subscribed to ChangeThemeEvent.
	/// The theme changes every Consts.levelChanger levels.
	/// </summary>
	IEnumerator StartLevel()
	{
		yield return new WaitForEndOfFrame();

		if ((GameType.instance.selectedLevel - 1) / Consts.levelChanger % 2 == 0)
		{
			gameTheme = Theme.theme1;
		}
		else
		{
			gameTheme = Theme.theme2;
		}
		ChangeThemeEvent(gameTheme);
		PlayerStats.instance.currentLevelLabel.text = "Level: " + GameType.instance.selectedLevel;

		int numberOfShips = 0;
		switch (GameType.instance.gameDificulty)
		{
		case GameType.Dificulty.easy:
			numberOfShips = Consts.easyNumberOfShips;
			break;
		case GameType.Dificulty.medium:
			numberOfShips = Consts.mediumNumberOfShips;
			break;
		case GameType.Dificulty.hard:
			numberOfShips = Consts.hardNumberOfShips;
			break;
		}
		ShipManager.instance.SendWave(numberOfShips);
	}

	public void RegisterObject(GameObject registeredObject)
	{
		if (!registeredObjects.Contains(registeredObject))
		{
			registeredObjects.Add(registeredObject);
		}
	}

	/// <summary>
	/// The whole wave is registered at once when it is sent, so the level is over when the last
	/// registered object goes, unless the player is dead: its collider is off from its explosion
	/// until Continue brings it back.
	/// </summary>
	public void UnregisterObject(GameObject registeredObject)
	{
		if (registeredObjects.Remove(registeredObject) && registeredObjects.Count == 0 && PlayerStats.instance.GetComponent<PolygonCollider2D>().enabled)
		{
			LevelFinished();
		}
	}

	public void AddBonus(GameObject bonus)
	{
		bonusesOnField.Add(bonus);
	}

	public void RemoveBonus(GameObject bonus)
	{
		bonusesOnField.Remove(bonus);
	}

	public void IncreaseSpeed()
	{
		PlayerStats.instance.ChangeSpeed();
	}

	void LevelFinished()
	{
		switch (GameType.instance.gameType)
		{
		case GameType.GamePlayType.campaign:
			AudioManager.instance.PlaySound(AudioManager.SoundType.levelFinished);
			int stars = GetStars();
			EndLevelStars.instance.ShowEndLevelStars(stars);
			SaveStars(stars);
			PlayerStats.instance.StopMovement();
			nextLevelCampaignPanel.SetActive(true);
			break;
		case GameType.GamePlayType.survival:
			IncreaseSpeed();
			StartCoroutine(StartLevel());
			break;
		}
	}

	int GetStars()
	{
		float hpPercent = PlayerStats.instance.currentHp / PlayerStats.instance.maxHp * 100;
		if (hpPercent >= Consts.threeStars)
		{
			return 3;
		}
		if (hpPercent >= Consts.twoStars)
		{
			return 2;
		}
		return 1;
	}

	/// <summary>
	/// The PlayerPrefs key of a level's stars on the chosen difficulty: the difficulty's key
	/// followed by the level number, e.g. "LUMI_EL3". The menu's level buttons read the same keys.
	/// </summary>
	public static string StarsKey(int level)
	{
		string levelKey = string.Empty;
		switch (GameType.instance.gameDificulty)
		{
		case GameType.Dificulty.easy:
			levelKey = Consts.easyLevelCurrencySource;
			break;
		case GameType.Dificulty.medium:
			levelKey = Consts.mediumLevelCurrencySource;
			break;
		case GameType.Dificulty.hard:
			levelKey = Consts.hardLevelCurrencySource;
			break;
		}
		return levelKey + level;
	}

	/// <summary>
	/// Keeps the best stars of the level.
	/// </summary>
	void SaveStars(int stars)
	{
		string levelKey = StarsKey(GameType.instance.selectedLevel);
		if (stars > PlayerPrefs.GetInt(levelKey, 0))
		{
			PlayerPrefs.SetInt(levelKey, stars);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// The next-level panel's button.
	/// </summary>
	public void NextLevel()
	{
		GameType.instance.selectedLevel++;
		IncreaseSpeed();
		PlayerStats.instance.ResetHp();
		PlayerStats.instance.ResetMovement();
		nextLevelCampaignPanel.SetActive(false);
		StartCoroutine(StartLevel());
	}

	/// <summary>
	/// Called by PlayerStats after the player's explosion. Every Consts.adsForDeaths-th game over
	/// shows an ad.
	/// </summary>
	public void GameOver()
	{
		PlayerStats.instance.StopMovement();
		watchAdButton.SetActive(true);

		gameOversCounter++;
		if (gameOversCounter % Consts.adsForDeaths == 0)
		{
			adsManager.ShowAd();
		}
	}

	/// <summary>
	/// The continue button, a child of watchAdButton: spends Consts.lifeCost gems, if there are
	/// enough, to bring the player back into the wave, or to the level's end if the wave is gone.
	/// </summary>
	public void Continue()
	{
		if (gemsManager.GetGemValue() >= Consts.lifeCost)
		{
			gemsManager.ModifyGemValue(-Consts.lifeCost);
			PlayerStats.instance.Reset();
			PlayerStats.instance.ResetMovement();
			watchAdButton.SetActive(false);
			if (registeredObjects.Count == 0)
			{
				LevelFinished();
			}
		}
	}

	public void NoAdsAvaible()
	{
		adsManager.ChangeAdRun(false);
	}
}
