/*
 * Plays the game from standard input: Run maps each line's first word, or "gp" with its second, to
 * a Scene action or a Group Play call, and State then prints the time, the ball, both score texts,
 * the stored airads, pause, level, last sound and last Group Play event. Main builds the scene
 * before putting Seen between SGPManager.Instance and the ball, so events handed to the listener
 * are recorded and then passed on.
 */
using System;
using System.Globalization;
using UnityEngine;

// The start: builds the game's scene, reads the device's input a command a line, steps frames and
// prints what the game shows after each command.
public static class Program
{
	static readonly Seen seen = new();

	public static void Main()
	{
		// Makes float.Parse read "0.5" and the F2 formats in State print a dot, whatever the
		// machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		var scene = Scene.Build();
		// Set before Seen is registered, because each Seen handler calls listener straight after
		// recording the event.
		seen.listener = scene.ball;
		SGPManager.Instance.GpConnectionListener = seen;
		for (string line; (line = Console.ReadLine()) != null;)
		{
			// A closing "-" stands for any missing word, which no command takes.
			var words = (line + " -").Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// A missing argument becomes "-", so "touch 5" parses "-" as a float and lands in
			// FormatException, printed as an unknown command just like the default case.
			try
			{
				if (Run(scene, words))
					Console.WriteLine(State(scene));
			}
			catch (FormatException)
			{
				Console.WriteLine("unknown command: " + line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message + "\n" + State(scene));
			}
		}
	}

	static bool Run(Scene scene, string[] words)
	{
		var gp = SGPManager.Instance;
		var phone = (game.GroupPlayActivity)com.unity3d.player.UnityPlayer.currentActivity;
		// An empty line leaves only "-", which returns false and prints nothing; a bare "gp"
		// becomes "gp -", which no case matches.
		switch (words[0] == "gp" ? "gp " + words[1] : words[0])
		{
			case "-": return false;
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
			case "gp run":
				gp.RunGroupPlay();
				Console.WriteLine("joined: " + gp.SetParticipantInfo(true));
				break;
			case "gp start": gp.StartGP(); break;
			case "gp pause": gp.Pause(); break;
			case "gp resume": gp.Resume(); break;
			case "gp stop": gp.Stop(); break;
			case "gp cleanup": gp.Cleanup(); break;
			case "gp debug": gp.SetDebug(true); break;
			case "gp status":
				Console.WriteLine($"version {gp.GetVersionName()} ({gp.GetVersionCode()}) status {gp.GroupPlayStatus} session {gp.HasSession()} ready {gp.IsReady}");
				break;
			case "gp drop": phone.dropConnection(); break;
			case "gp close": phone.closeSession(); break;
			default: throw new FormatException();
		}
		return true;
	}

	static string State(Scene scene)
	{
		var ball = scene.ball;
		return $"t={Time.timeSinceLevelLoad:F2} pos={ball.transform.position} speed={ball.currentSpeed} top={ball.topSpeed}"
			+ $" MSCORE={scene.score.text} CSCORE={scene.coins.text} airads={PlayerPrefs.GetInt("airads")}"
			+ $" paused={(ball.pauseObj.activeSelf ? "yes" : "no")} level={Application.loadedLevelName ?? "-"}"
			+ $" sound={ball.audio.lastPlayed?.name ?? "-"} gp={seen.last}";
	}

	// Stands between SGPManager and the game only to show the last Group Play event the game got.
	class Seen : IConnectionStatus
	{
		public IConnectionStatus listener;
		public string last = "-";
		public void OnConnected() { last = "connected"; listener.OnConnected(); }
		public void OnDisconnected() { last = "disconnected"; listener.OnDisconnected(); }
		public void OnSessionClosed() { last = "closed"; listener.OnSessionClosed(); }
	}
}
