using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example host does, with fresh PlayerPrefs and a seeded Random.</summary>
public static class Play
{
	public static StringWriter output;

	/// <summary>The menu scene after its first frame.</summary>
	public static void Menu(int width = 1280, int height = 800, int seed = 1)
	{
		Host.prefsFile = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".prefs");
		UnityEngine.Random.InitState(seed);
		Screen.SetResolution(width, height, false);
		output = new StringWriter();
		Console.SetOut(output);
		Host.errors.Clear();
		Scenes.Register();
		Host.Start(0);
		Host.Frame();
	}

	/// <summary>The game scene after its first frame, which raises the theme and sends the wave.</summary>
	public static void Game(GameType.Dificulty dificulty = GameType.Dificulty.easy, GameType.GamePlayType type = GameType.GamePlayType.campaign, int level = 1, int seed = 1)
	{
		Menu(seed: seed);
		GameType.instance.gameDificulty = dificulty;
		GameType.instance.gameType = type;
		GameType.instance.selectedLevel = level;
		Application.LoadLevel(1);
		Host.Frame();
	}

	/// <summary>Runs the start with fresh PlayerPrefs, the options and the typed lines, and gives what it wrote.</summary>
	public static string Start(string options, params string[] lines)
	{
		var written = new StringWriter();
		Console.SetOut(written);
		Console.SetIn(new StringReader(string.Join("\n", lines)));
		Program.Main((options + " --prefs " + Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs")).Split(' ', StringSplitOptions.RemoveEmptyEntries));
		return written.ToString();
	}

	/// <summary>Runs one typed command, as the example reads it.</summary>
	public static void Do(string command)
	{
		Commands.Execute(command);
	}

	public static T Find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static void NoErrors()
	{
		Assert.Empty(Host.errors);
	}
}
