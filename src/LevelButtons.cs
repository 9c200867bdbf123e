/*
 * Drives one level-select button: a click starts the level whose number is its first child's label
 * text, while the star and checkpoint sprites show progress.
 */
using UnityEngine;
public class LevelButtons : MonoBehaviour {
	public UISprite star1Empty;
	public UISprite star1Full;
	public UISprite star2Empty;
	public UISprite star2Full;
	public UISprite star3Empty;
	public UISprite star3Full;
	public UISprite checkPointFlag;

	public void OnClick(){
		string _levelNumber = transform.GetChild (0).GetComponent<UILabel>().text;
		// A blank label means no level; a non-numeric label makes int.Parse throw.
		if(_levelNumber != string.Empty){
			GameType.instance.selectedLevel = int.Parse(_levelNumber);
			MainMenu.instance.StartGame();
		}

	}

	/// <summary>
	/// Empty stars always show, and full ones are lit up to numberOfStars; a value outside 0–3
	/// leaves the full stars as they were.
	/// </summary>
	public void SetStars(int numberOfStars){
		star1Empty.enabled = true;
		star2Empty.enabled = true;
		star3Empty.enabled = true;
		switch(numberOfStars){
			case 1:
				star1Full.enabled = true;
				star2Full.enabled = false;
				star3Full.enabled = false;
			break;
			case 2:
				star1Full.enabled = true;
				star2Full.enabled = true;
				star3Full.enabled = false;
			break;
			case 3:
				star1Full.enabled = true;
				star2Full.enabled = true;
				star3Full.enabled = true;
			break;
			case 0:
				star1Full.enabled = false;
				star2Full.enabled = false;
				star3Full.enabled = false;
			break;
		}
	}

	public void IsCheckPoint(){
		checkPointFlag.gameObject.SetActive(true);
	}

	public void IsNotCheckPoint(){
		checkPointFlag.gameObject.SetActive(false);
	}

	/// <summary>
	/// Hides every star and the flag, including the empty outlines that SetStars turns on.
	/// </summary>
	public void HideStars(){
		checkPointFlag.gameObject.SetActive(false);
		star1Empty.enabled = false;
		star1Full.enabled = false;
		star2Empty.enabled = false;
		star2Full.enabled = false;
		star3Empty.enabled = false;
		star3Full.enabled = false;
	}
}
