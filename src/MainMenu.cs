using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The menu's buttons: difficulty and mode go to GameType, and the level buttons of the layout
/// that is on show the saved stars for the chosen difficulty.
/// </summary>
public class MainMenu : MonoBehaviour {

	public static MainMenu instance;

	public GameObject tutorial;

	List<LevelButtons> levelButtons = new List<LevelButtons> ();

	void Awake ()
	{
		instance = this;
	}

	/// <summary>
	/// Loads the game once the tutorial has been seen; before that shows the tutorial, whose last
	/// page loads the game.
	/// </summary>
	public void StartGame ()
	{
		if (PlayerPrefs.GetInt ("tutorialDone", 0) == 1)
		{
			Application.LoadLevel (1);
		}
		else
		{
			tutorial.SetActive (true);
		}
	}

	public void Easy ()
	{
		GameType.instance.gameDificulty = GameType.Dificulty.easy;
		FillLevelButtons ();
	}

	public void Medium ()
	{
		GameType.instance.gameDificulty = GameType.Dificulty.medium;
		FillLevelButtons ();
	}

	public void Hard ()
	{
		GameType.instance.gameDificulty = GameType.Dificulty.hard;
		FillLevelButtons ();
	}

	public void Campaign ()
	{
		GameType.instance.gameType = GameType.GamePlayType.campaign;
	}

	public void Survival ()
	{
		GameType.instance.gameType = GameType.GamePlayType.survival;
		GameType.instance.selectedLevel = 1;
		StartGame ();
	}

	public void SetLevelButtons (List<LevelButtons> buttons)
	{
		levelButtons = buttons;
		FillLevelButtons ();
	}

	/// <summary>
	/// Every level up to and including the first one without stars is open; later ones show no
	/// number, which LevelButtons.OnClick ignores.
	/// </summary>
	void FillLevelButtons ()
	{
		int checkPoint = Consts.easyDificultyCheckPoint;
		switch (GameType.instance.gameDificulty)
		{
		case GameType.Dificulty.medium:
			checkPoint = Consts.mediumDificultyCheckPoint;
			break;
		case GameType.Dificulty.hard:
			checkPoint = Consts.hardDificultyCheckPoint;
			break;
		}

		bool open = true;
		for (int i = 0; i < levelButtons.Count; i++)
		{
			int level = i + 1;
			UILabel label = levelButtons[i].transform.GetChild (0).GetComponent<UILabel> ();
			if (open)
			{
				int stars = PlayerPrefs.GetInt (LevelManager.StarsKey (level), 0);
				label.text = level.ToString ();
				levelButtons[i].SetStars (stars);
				if (level % checkPoint == 0)
				{
					levelButtons[i].IsCheckPoint ();
				}
				else
				{
					levelButtons[i].IsNotCheckPoint ();
				}
				open = stars > 0;
			}
			else
			{
				label.text = string.Empty;
				levelButtons[i].HideStars ();
			}
		}
	}
}
