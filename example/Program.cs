// The start: a console host that does Unity's part for the game. It builds the scenes, runs the
// frames and turns typed commands (one a line on standard input) into touches.
//   dotnet run --project example -- [--screen 1280x800] [--prefs player.prefs] [--controls dual|single]
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Arguments are read in flag and value pairs, so a last flag without a value is ignored, as
	/// are unknown flags; --controls switches to the single stick only for the value "single", and
	/// any other value keeps the dual sticks.
	/// </summary>
	public static void Main(string[] args)
	{
		int width = 1280, height = 800;
		LevelManager.Controll controls = LevelManager.Controll.dualJoystick;
		Host.prefsFile = "player.prefs";
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--screen")
			{
				// "1280x800" splits into "1280" and "800"; a size without an 'x' or with a
				// non-number part throws before anything is built.
				string[] size = args[i + 1].Split('x');
				width = int.Parse(size[0]);
				height = int.Parse(size[1]);
			}
			else if (args[i] == "--prefs")
				Host.prefsFile = args[i + 1];
			else if (args[i] == "--controls" && args[i + 1] == "single")
				controls = LevelManager.Controll.singleJoystick;
		}
		// The resolution and the scene builders are set up before Host.Start(0) builds the menu
		// scene, which is build index 0.
		Screen.SetResolution(width, height, false);
		Scenes.Register(controls);
		Host.Start(0);
		string line;
		// Commands run one at a time until standard input ends, which returns null and leads to
		// Quit.
		while ((line = System.Console.ReadLine()) != null)
			Commands.Execute(line);
		Host.Quit();
	}
}

/// <summary>The typed commands: what a player's touches and keys would do.</summary>
public static class Commands
{
	public static void Execute(string line)
	{
		// Empty entries are dropped, so repeated spaces are harmless and a blank line does
		// nothing.
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		// The second word is looked up for every command that has one, even those in the first
		// switch that do not use it.
		GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
		switch (words[0])
		{
		// These four commands need no object and return here, so only the object commands reach
		// the null check and the second switch.
		case "wait":
			Host.Run(Number(words[1]));
			return;
		case "swipe":
			// Any word other than "left" swipes right.
			EasyTouch.RaiseSwipeEnd(words[1] == "left" ? EasyTouch.SwipeType.Left : EasyTouch.SwipeType.Right);
			return;
		case "key":
			// The key name is matched ignoring case, and one frame is then run so the press is
			// seen in an Update.
			Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
			Host.Frame();
			return;
		case "show":
			Console.Write(Show());
			return;
		}
		if (target == null)
		{
			Console.WriteLine("No active object named " + (words.Length > 1 ? words[1] : "?") + " for " + words[0]);
			return;
		}
		switch (words[0])
		{
		case "click":
			target.SendMessage("OnClick");
			break;
		case "press":
			target.SendMessage("OnPress", true);
			break;
		case "release":
			target.SendMessage("OnPress", false);
			break;
		case "stick":
			// Takes an x and a y, e.g. "stick RightLeftJoystick 1 0" pushes the horizontal stick
			// fully right.
			target.GetComponent<EasyJoystick>().JoystickAxis = new Vector2(Number(words[2]), Number(words[3]));
			break;
		case "slider":
			target.GetComponent<UISlider>().value = Number(words[2]);
			break;
		default:
			Console.WriteLine("Unknown command " + words[0]);
			break;
		}
	}

	/// <summary>
	/// With the invariant culture, "0.5" always reads as one half, whatever the machine's locale.
	/// </summary>
	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>Every active object, its position and what a player would see of it, or Unity's inspector of TestCSV.</summary>
	public static string Show()
	{
		var text = new StringBuilder();
		foreach (GameObject go in Host.Objects())
		{
			// Objects that are inactive themselves or sit under an inactive parent are left out.
			if (!go.activeInHierarchy)
				continue;
			text.Append(go.name).Append(' ').Append(go.transform.position);
			foreach (Component component in go.GetComponents<Component>())
			{
				// Each component takes the first branch that matches; a disabled UISprite, a
				// tk2dSprite or SpriteRenderer without a sprite and an animator without a clip add
				// nothing.
				if (component is UILabel label)
					text.Append(" label \"").Append(label.text).Append('"');
				else if (component is UISlider slider)
					text.Append(" slider ").Append(slider.value.ToString("0.##", CultureInfo.InvariantCulture));
				else if (component is UISprite sprite && sprite.enabled)
					text.Append(" sprite ").Append(sprite.spriteName);
				else if (component is tk2dSprite tk2d && tk2d.currentSprite != null)
					text.Append(" sprite ").Append(tk2d.currentSprite);
				else if (component is tk2dSpriteAnimator animator && animator.currentClip != null)
					text.Append(" clip ").Append(animator.currentClip);
				else if (component is SpriteRenderer renderer && renderer.sprite != null)
					text.Append(" sprite ").Append(renderer.sprite.name);
				else if (component is TestCSV test)
					text.Append(" testString \"").Append(test.testString).Append("\" testfloat ").Append(test.testfloat.ToString(CultureInfo.InvariantCulture))
						.Append(" testArray \"").Append(string.Join(",", test.testArray ?? new string[0])).Append('"');
			}
			text.AppendLine();
		}
		return text.ToString();
	}
}
