using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One menu layout; AspectRatioManager calls SetObjects on the one it turns on, so MainMenu fills
/// that layout's level buttons.
/// </summary>
public class UIMenuContainer : MonoBehaviour {

	public List<LevelButtons> levelButtons;

	public void SetObjects ()
	{
		MainMenu.instance.SetLevelButtons (levelButtons);
	}
}
