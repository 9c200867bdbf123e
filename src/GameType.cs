/*
 * A persistent singleton that holds the chosen level, game mode, difficulty and version across
 * scenes, and sets the frame-rate and screen-sleep settings once.
 */
using UnityEngine;

public class GameType : MonoBehaviour {

	public enum GameVersion
	{
		demo,
		full
	}

	public enum GamePlayType
	{
		campaign,
		survival
	}

	public enum Dificulty
	{
		easy,
		medium,
		hard
	}

	public static GameType instance;

	public int selectedLevel;
	
	public GamePlayType gameType;
	public Dificulty gameDificulty;
	public GameVersion currentGameVersion;

	void Awake () {
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
		instance = this;
		// Kept across scene loads, so the choices survive a scene switch; a GameType in a later
		// scene replaces instance when it wakes.
		DontDestroyOnLoad (this);
	}	
	
}
