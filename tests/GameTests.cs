/*
 * Checks the game's behaviour by playing it through Scene: each test gets a new instance, whose
 * constructor clears the saved prefs and builds a fresh level, then taps, swipes and waits whole
 * frames. Some tests set Time, positions, velocities or static fields directly to reach a case
 * without playing up to it.
 */
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	Scene scene;
	Wheel_Controller Ball => scene.ball;
	Vector3 At => Ball.transform.position;
	float Rise => Ball.rigidbody.velocity.y;

	public GameTests()
	{
		// Cleared before Build, since the new scene shows the stored coin total and the tests
		// count airads from a known start.
		PlayerPrefs.DeleteAll();
		scene = Scene.Build();
	}

	void Start(float seconds = 0)
	{
		// (10, 10) lies outside Scene.Buttons, so this starts the run instead of pressing pause.
		scene.Tap(10, 10);
		scene.Wait(seconds);
	}

	/// <summary>
	/// (1201, 641) lies inside the shared button area, so one call pauses and the next plays.
	/// </summary>
	void TapButton() => scene.Tap(Scene.Buttons.x + 1, Scene.Buttons.y + 1);

	[Fact]
	public void FirstTouchStartsTheRun()
	{
		scene.Wait(1);
		Assert.Equal(0, At.z);
		Start(1);
		Assert.True(At.z > 3);
	}

	[Fact]
	public void BallRollsForwardUpToTopSpeedThatStepsWithWholeSeconds()
	{
		Start(3);
		Assert.Equal(15, Ball.currentSpeed);
		// Time is set straight to each value and topSpeedx called by hand, checking 15 just below
		// 10 s, 16 at 10 s, and 33 and 35 either side of 3600 s.
		foreach (var (seconds, top) in new[] { (9.9f, 15), (10f, 16), (3599f, 33), (3600f, 35) })
		{
			Time.timeSinceLevelLoad = seconds;
			Ball.topSpeedx();
			Assert.Equal(top, Ball.topSpeed);
		}
	}

	[Fact]
	public void SteeringMovesAFifthOfTheInputAndWrapsAtBothEdges()
	{
		Start();
		Input.acceleration = new Vector3(0.5f, 0, 0);
		scene.Wait(Scene.Frame);
		Assert.Equal(0.2f, At.x, 3);
		Ball.control = 0;
		Input.axes["Horizontal"] = -0.5f;
		scene.Wait(Scene.Frame);
		Assert.Equal(0.1f, At.x, 3);
		foreach (var (from, to) in new[] { (2.7f, -2.6f), (-2.7f, 2.6f) })
		{
			// A ball set just past one edge is expected in the far lane, the same -2.6 and 2.6
			// that Scene.Obstacle uses for its outer blocks.
			Ball.transform.position.x = from;
			scene.Wait(Scene.Frame);
			Assert.Equal(to, At.x, 3);
		}
	}

	[Fact]
	public void SwipeUpJumpsOnlyFromTheGroundAndDownSlamsOnlyFrom1Point8Up()
	{
		Start();
		scene.Swipe(1);
		Assert.Equal(8, Rise);
		Assert.Equal("jump", Ball.audio.lastPlayed.name);
		scene.Swipe(1);
		Assert.True(Rise < 8);
		// Two seconds let the ball fall back to the engine's ground at height 0, so the next swipe
		// jumps again.
		scene.Wait(2);
		scene.Swipe(1);
		Assert.Equal(8, Rise);
		Ball.rigidbody.velocity.y = 0;
		Ball.transform.position.y = 1.7f;
		scene.Swipe(-1);
		Assert.True(Rise > -1);
		Ball.transform.position.y = 2;
		scene.Swipe(-1);
		Assert.True(Rise < -12);
	}

	[Fact]
	public void PauseHoldsTheBallThroughTheFirst10SecondsUntilPlay()
	{
		Start(1);
		TapButton();
		var z = At.z;
		Assert.True(Time.timeScale == 0 && !Ball.pauseButton.enabled && Ball.playButton.enabled && Ball.pauseObj.activeSelf);
		scene.Wait(2);
		// A time scale of 0 makes Engine.Step skip FixedUpdate and physics, so z cannot change
		// while paused.
		Assert.Equal(z, At.z);
		TapButton();
		Assert.True(Time.timeScale == 1 && Ball.pauseButton.enabled && !Ball.playButton.enabled && !Ball.pauseObj.activeSelf);
		scene.Wait(0.1f);
		Assert.True(At.z > z);
	}

	[Fact]
	public void EscapeLeavesEvenWhilePaused()
	{
		Start();
		TapButton();
		scene.Escape();
		Assert.True(!Wheel_Controller.gameStarted && Time.timeScale == 1);
		Assert.Equal("Load_Exit", Application.loadedLevelName);
	}

	[Fact]
	public void CrashEndsTheRunThenCountsAnAiradAndAsksForLoading()
	{
		PlayerPrefs.SetInt("airads", 4);
		Start();
		scene.Obstacle();
		scene.Wait(1);
		Assert.True(Wheel_Controller.gameEnd && !Ball.renderer.enabled && Ball.rigidbody.constraints == RigidbodyConstraints.FreezeAll);
		Assert.Equal("explosion", Ball.audio.lastPlayed.name);
		Assert.NotNull(GameObject.Find("Wheel_Destroy(Clone)"));
		Assert.Equal(4, PlayerPrefs.GetInt("airads"));
		scene.Wait(0.5f);
		Assert.Equal(5, PlayerPrefs.GetInt("airads"));
		Assert.Null(Application.loadedLevelName);
		scene.Wait(3);
		Assert.True(Application.loadedLevelName == "Loading" && Time.timeScale == 0);
	}

	[Fact]
	public void ScoreCountsTimeTimesTopSpeedUntilTheCrash()
	{
		var score = GameObject.Find("MSCORE").GetComponent<MSCORE>();
		Start(2);
		Assert.Equal("" + Mathf.Round(Time.timeSinceLevelLoad * 15 / 3), scene.score.text);
		Assert.False(score.scoreTrue);
		scene.Obstacle();
		scene.Wait(0.5f);
		var final = scene.score.text;
		scene.Wait(1);
		Assert.True(score.scoreTrue && scene.score.text == final);
	}

	[Fact]
	public void CoinsShowTheStoredTotalAndAreSavedAtTheEndOnlyWhenHigher()
	{
		PlayerPrefs.SetInt("coins", 5);
		// Built again because the constructor's scene was made before the stored value of 5
		// existed.
		scene = Scene.Build();
		Assert.Equal("5", scene.coins.text);
		Start();
		CSCORE.coin_pub = 3;
		scene.Obstacle();
		scene.Wait(1);
		Assert.Equal(5, PlayerPrefs.GetInt("coins"));
		CSCORE.coin_pub = 7;
		scene.Wait(Scene.Frame);
		Assert.Equal(7, PlayerPrefs.GetInt("coins"));
	}
}
