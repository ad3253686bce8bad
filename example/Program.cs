using System;
using System.Globalization;
using UnityEngine;

// The start: builds the game's scene, reads the device's input from standard input, one command a
// line, steps frames and prints what the game shows after each command.
public static class Program
{
	public static void Main()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		var scene = Scene.Build();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			bool known;
			try
			{
				known = Run(scene, words);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				known = false;
			}
			if (!known)
				Console.WriteLine("unknown command: " + line);
			else
				Console.WriteLine(State(scene));
		}
	}

	static bool Run(Scene scene, string[] words)
	{
		switch (words[0])
		{
			case "touch": scene.Tap(float.Parse(words[1]), float.Parse(words[2])); break;
			case "swipe" when words[1] == "up": scene.Swipe(1); break;
			case "swipe" when words[1] == "down": scene.Swipe(-1); break;
			case "tilt": Input.acceleration = new Vector3(float.Parse(words[1]), 0, 0); break;
			case "axis":
				Input.axes["Horizontal"] = float.Parse(words[1]);
				scene.ball.control = 0;
				break;
			case "escape": scene.Escape(); break;
			case "wait": scene.Wait(float.Parse(words[1])); break;
			case "obstacle": scene.Obstacle(); break;
			default: return false;
		}
		return true;
	}

	static string State(Scene scene)
	{
		var ball = scene.ball;
		return $"t={Time.timeSinceLevelLoad:F2} pos={ball.transform.position} speed={ball.currentSpeed} top={ball.topSpeed}"
			+ $" MSCORE={scene.score.text} CSCORE={scene.coins.text} airads={PlayerPrefs.GetInt("airads")}"
			+ $" paused={(ball.pauseObj.activeSelf ? "yes" : "no")} level={Application.loadedLevelName ?? "-"}"
			+ $" sound={ball.audio.lastPlayed?.name ?? "-"}";
	}
}
