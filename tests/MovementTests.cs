using UnityEngine;
using Xunit;

public class MovementTests
{
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", was " + actual);
	}

	// Issue 5: the sticks move the player at the difficulty's speed, faster on later levels, on the screen; the sound follows; PlayerStats stops it
	[Fact]
	public void SticksMoveThePlayer()
	{
		foreach (var (dificulty, level, speed) in new[] { (GameType.Dificulty.easy, 1, 13f), (GameType.Dificulty.hard, 3, 23.5f) })
		{
			Play.Game(dificulty, level: level);
			Transform player = GameObject.Find("Player").transform;
			Play.Do("stick RightLeftJoystick 1 0");
			Play.Do("stick UpDownJoystick 0 -1");
			Play.Do("wait 0.25");
			Assert.Equal(speed * 0.25f, Vector3.Distance(player.position, new Vector3(0, 0, -10)), 0.01);
			Assert.True(AudioManager.instance.movement.enabled);
			Play.Do("wait 2");
			Near(new Vector3(Consts.maxX, Consts.minY, -10), player.position);
			Assert.False(AudioManager.instance.movement.enabled);
			Play.Do("stick RightLeftJoystick -1 0");
			Play.Do("wait 0.1");
			PlayerStats.instance.StopMovement();
			Vector3 stopped = player.position;
			Play.Do("wait 0.5");
			Near(stopped, player.position);
			Assert.False(AudioManager.instance.movement.enabled);
		}
		Play.NoErrors();
	}

	// Issue 5 and 13.1: started with --controls single, the one stick moves the player on both axes at the set speed
	[Fact]
	public void OneStickMovesThePlayer()
	{
		string output = Play.Start("--controls single", "click Survival", "swipe left", "swipe left", "swipe left", "swipe left", "swipe left", "swipe left", "click StartButton", "wait 0.1",
			"stick RightLeftJoystick 0.6 0.8", "wait 0.5", "show");
		Assert.Contains("\nPlayer (3.90, 5.20, -10.00)\n", output);
	}
}
