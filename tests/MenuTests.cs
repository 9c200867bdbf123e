/*
 * Drives the menu scene through the Play helpers and checks it by reading scene objects. Shown and
 * Pages turn level buttons and tutorial pages into short strings that the assertions compare. Each
 * test begins with Play.Menu, which points PlayerPrefs at a new file, so the prefs that one test
 * writes do not reach the next.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static string Shown(int level)
	{
		LevelButtons button = Play.Find<LevelButtons>("Level" + level);
		UISprite[] stars = { button.star1Empty, button.star1Full, button.star2Empty, button.star2Full, button.star3Empty, button.star3Full };
		// Label text, then one character per sprite in this fixed order, "*" if enabled and "." if
		// not, then "F" if the checkpoint flag is active. For example, "2***.*." is button 2 with
		// both star-1 sprites and only the empty sprites of stars 2 and 3 enabled.
		return button.transform.GetChild(0).GetComponent<UILabel>().text + string.Concat(stars.Select(star => star.enabled ? "*" : ".")) + (button.checkPointFlag.gameObject.activeSelf ? "F" : "");
	}

	static string Pages()
	{
		// Lists the numbers of the pages 1 to 7 that exist, then "S" if StartButton exists, so
		// "7S" means page 7 with the start button.
		return string.Concat(Enumerable.Range(1, 7).Where(page => GameObject.Find("Page" + page) != null)) + (GameObject.Find("StartButton") != null ? "S" : "");
	}

	// Issue 6.1: the layout for the screen's shape turns on; its level buttons show numbers, stars, flags and locks
	[Fact]
	public void LayoutShowsLevelButtons()
	{
		foreach (var (width, height, layout) in new[] { (1920, 1080, "Layout1.78"), (1000, 1000, null), (1280, 800, "Layout1.6") })
		{
			Play.Menu(width, height);
			// SingleOrDefault throws if two containers are active; the square 1000x1000 screen
			// expects none, so the name is null.
			Assert.Equal(layout, Host.Objects().SingleOrDefault(go => go.activeInHierarchy && go.GetComponent<UIMenuContainer>() != null)?.name);
		}
		// Keys are the difficulty prefix plus the level number, set before the difficulty click so
		// the buttons show them.
		PlayerPrefs.SetInt(Consts.easyLevelCurrencySource + 1, 3);
		PlayerPrefs.SetInt(Consts.easyLevelCurrencySource + 2, 1);
		PlayerPrefs.SetInt(Consts.easyLevelCurrencySource + 3, 2);
		PlayerPrefs.SetInt(Consts.hardLevelCurrencySource + 1, 2);
		Play.Do("click Easy");
		Assert.Equal(new[] { "1******", "2***.*.", "4*.*.*.F", "......" }, new[] { 1, 2, 4, 5 }.Select(Shown));
		Play.Do("click Hard");
		Assert.Equal(new[] { "1*****.", "2*.*.*.F", "......" }, new[] { 1, 2, 3 }.Select(Shown));
		Play.NoErrors();
	}

	// Issue 6.2: a level button starts that level on the chosen difficulty and mode, through the tutorial the first time
	[Fact]
	public void LevelButtonStartsTheLevel()
	{
		Play.Menu();
		PlayerPrefs.SetInt(Consts.mediumLevelCurrencySource + 1, 2);
		Play.Do("click Survival");
		Host.Frame();
		Assert.NotNull(GameObject.Find("Tutorial"));
		Assert.Null(GameObject.Find("Player"));
		Assert.Equal((GameType.GamePlayType.survival, 1), (GameType.instance.gameType, GameType.instance.selectedLevel));
		// Without this flag the first level click went to the tutorial above, not straight to the
		// game.
		PlayerPrefs.SetInt("tutorialDone", 1);
		Play.Do("click Campaign");
		Play.Do("click Medium");
		// Only Level2 is expected to start; the assertions below check level 2.
		Play.Do("click Level3");
		Play.Do("click Level2");
		Host.Frame();
		Assert.NotNull(GameObject.Find("Player"));
		Assert.Equal((GameType.GamePlayType.campaign, GameType.Dificulty.medium, 2), (GameType.instance.gameType, GameType.instance.gameDificulty, GameType.instance.selectedLevel));
		Play.NoErrors();
	}

	// Issue 6.3: swipes turn the tutorial's pages within 1 to 7, a held NextPage turns them on; the start button saves "tutorialDone" and loads the game
	[Fact]
	public void TutorialTurnsPagesAndStarts()
	{
		Play.Menu();
		Play.Do("click Level1");
		Play.Do("swipe right");
		Play.Do("swipe left");
		Play.Do("swipe left");
		Assert.Equal("3", Pages());
		Play.Do("swipe right");
		Play.Do("swipe right");
		Assert.Equal("1", Pages());
		Play.Do("press NextPage");
		// Holding NextPage for 0.2 seconds turns all the way to page 7.
		Play.Do("wait 0.2");
		Play.Do("release NextPage");
		Assert.Equal("7S", Pages());
		Play.Do("swipe right");
		Assert.Equal("6", Pages());
		Play.Do("swipe left");
		Play.Do("click StartButton");
		Assert.Equal(1, PlayerPrefs.GetInt("tutorialDone"));
		Host.Frame();
		Assert.NotNull(GameObject.Find("Player"));
		Play.NoErrors();
	}
}
