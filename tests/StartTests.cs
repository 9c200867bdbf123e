/*
 * Each test starts a fresh menu or game scene through Play, drives it with typed commands such as
 * wait, click, stick and slider, then checks objects found by name, label texts or the text
 * captured in Play.output. Host, GameType.instance, AudioManager.instance and the console are
 * static and shared, so the tests rely on the assembly-wide setting that turns off parallel runs.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	/// <summary>
	/// Takes components only from objects active in the hierarchy, and drops objects that lack a T.
	/// </summary>
	static T[] All<T>() where T : Component
	{
		return Host.Objects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();
	}

	// Job 1: the settings file, read the same on a comma-decimal locale (issue 18.7).
	[Fact]
	public void SettingsFileGivesValuesByKey()
	{
		Play.Game();
		TestCSV test = Play.Find<TestCSV>("SceneObject");
		Play.Do("key T");
		CultureInfo culture = CultureInfo.CurrentCulture;
		// Only the second key is read under a comma-decimal culture, so "1.5" must still give 1.5f
		// there; the culture is restored before the asserts so later tests in the same process see
		// the original one.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Play.Do("key A");
		CultureInfo.CurrentCulture = culture;
		Assert.Equal("1.5", test.testString);
		Assert.Equal(1.5f, test.testfloat);
		Assert.Equal(new[] { "MagicFindWeapons", "1.5" }, test.testArray);
		Play.Do("show");
		Assert.Contains("SceneObject (0.00, 0.00, 0.00) testString \"1.5\" testfloat 1.5 testArray \"MagicFindWeapons,1.5\"\n", Play.output.ToString());
		CSVStreamReader reader = Play.Find<CSVStreamReader>("SceneObject");
		// A key that is not in the file gives 0 and a null row instead of throwing.
		Assert.Equal(0f, reader.GetFloatParamFor("Missing"));
		Assert.Null(reader.GetRow("Missing"));
		Play.NoErrors();
	}

	// Job 2: the frame counter.
	[Fact]
	public void FrameCounterShowsRateAndCountsSlowFrames()
	{
		Play.Game();
		Host.Run(4 / 60f);
		Host.Frame(0.5f);
		Host.Frame();
		// After the half-second frame the label reads 2 fps, which is 1 / 0.5.
		Assert.Equal("2 fps\n", Play.Find<UILabel>("Fps").text);
		Play.Do("wait 1");
		Assert.Equal("60 fps\n", Play.Find<UILabel>("Fps").text);
		Assert.Equal("1 drops\n ", Play.Find<UILabel>("Drops").text);
		Play.Do("wait 60");
		Assert.Equal("0 drops\n ", Play.Find<UILabel>("Drops").text);
	}

	// Job 3 and issue 9.4: trail, decoration, turrets, ship sprites, camera.
	[Fact]
	public void EffectsFollowThePlayer()
	{
		Play.Game();
		Transform player = GameObject.Find("Player").transform, decoration = GameObject.Find("Decoration").transform;
		Play.Do("stick RightLeftJoystick 0.1 0");
		Play.Do("wait 3");
		Assert.InRange(Host.Objects().Count(g => g.GetComponent<TrailPoint>() != null), 2, 3);
		Assert.All(All<TrailPoint>(), p => Assert.InRange(p.GetComponent<tk2dSprite>().color.a, 0.01f, 0.99f));
		Play.Do("stick RightLeftJoystick 0 0");
		Play.Do("wait 6");
		Assert.NotEmpty(All<FollowPlayer>());
		foreach (FollowPlayer turret in All<FollowPlayer>())
		{
			// A turret aims along its local -Y axis; the direction to the player is flattened to z
			// = 0 before the two are compared.
			Vector3 aim = turret.transform.rotation * new Vector3(0, -1, 0), to = player.position - turret.transform.position;
			Assert.InRange(Vector3.Distance(aim, new Vector3(to.x, to.y, 0).normalized), 0, 0.1f);
		}
		Assert.Contains(All<SpriteFollow>(), s => s.transform.localScale.x < 0);
		// A sprite on the player's right has positive x scale and one on the left has negative x
		// scale.
		Assert.All(All<SpriteFollow>(), s => Assert.Equal(Math.Sign(s.transform.position.x - player.position.x), Math.Sign(s.transform.localScale.x)));
		for (int i = 0; i < 30; i++)
		{
			Play.Do("wait 1");
			// Checked every second for 30 seconds, the decoration stays within 3 units of (6, 4)
			// on each axis.
			Assert.InRange(decoration.position.x, 3, 9);
			Assert.InRange(decoration.position.y, 1, 7);
		}
		Assert.True(decoration.position != new Vector3(6, 4, 5));
		Screen.SetResolution(1280, 720, false);
		// The camera aspect stays 1.6, the 1280 by 800 ratio set by Play.Menu, even after a 16:9
		// resize.
		Assert.Equal(1.6f, Camera.main.aspect);
		Play.NoErrors();
	}

	// Job 4 and issue 9.7: sounds at the sliders' volumes, kept for the next scene.
	[Fact]
	public void SoundsFollowTheSlidersAndVolumesAreKept()
	{
		Play.Game();
		Play.Do("slider EffectsSlider 0.5");
		Play.Do("slider MusicSlider 0.25");
		// Clearing the buffer limits the check to sounds played during the wait.
		Play.output.GetStringBuilder().Clear();
		Play.Do("wait 10");
		string[] sounds = Play.output.ToString().Split('\n').Where(l => l.StartsWith("Sound:")).ToArray();
		Assert.All(sounds, s => Assert.EndsWith(" at volume 0.5", s));
		Assert.Contains("Sound: teleportShipShoot at volume 0.5", sounds);
		Assert.Contains("Sound: normalShipShoot at volume 0.5", sounds);
		Assert.Contains("Sound: mineShipShoot at volume 0.5", sounds);
		Assert.Equal(0.25f, AudioManager.instance.music.volume);
		Play.Do("click RunIncentiveAd");
		Play.Do("wait 0.1");
		// The ad click returns to the menu, and the slider and music volumes survive the scene
		// change.
		Assert.NotNull(GameObject.Find("Easy"));
		Assert.Equal(0.5f, AudioManager.instance.effectsSlider.value);
		Assert.Equal(0.25f, AudioManager.instance.music.volume);
	}

	// Job 5 and issue 9.5: a held button repeats its handler.
	[Fact]
	public void HeldButtonRepeatsUntilReleased()
	{
		Play.Menu();
		Play.Do("click Survival");
		// Holding the button for 0.05 s repeats its handler, which moves the tutorial on to page
		// 4.
		Play.Do("press NextPage");
		Play.Do("wait 0.05");
		Play.Do("release NextPage");
		Play.Do("wait 0.05");
		Assert.Equal(4, Play.Find<Tutorial>("Tutorial").currentSelected);
		Assert.NotNull(GameObject.Find("Page4"));
		Play.NoErrors();
	}

	// The start: typed commands from standard input, the screen option and show.
	[Fact]
	public void ProgramReadsCommandsAndShows()
	{
		string output = Play.Start("--screen 1024x768", "wait 0.1", "click Easy", "show");
		// 1024 by 768 gives a ratio of about 1.33, which appears in the layout name.
		Assert.Contains("Layout1.33", output);
		Assert.Contains("label \"1\"", output);
	}
}
