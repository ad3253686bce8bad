using System;
using UnityEngine;

// The game's scene as the scene file would hold it, inspector values included, and the device's
// part: fingers, keys and frames at 50 a second. The example and the tests both play through it.
public class Scene
{
	public const float Frame = 0.02f;
	// The pause and play buttons share one place on a 1280 x 720 screen, counted from the bottom left.
	public static readonly Rect Buttons = new Rect(1200, 640, 80, 80);

	public Wheel_Controller ball;
	public GUIText score, coins;

	// Loads a new level with the game's objects and runs its first frame.
	public static Scene Build()
	{
		Engine.Reset();
		var wheel = new GameObject("Wheel");
		wheel.AddComponent<Rigidbody>();
		wheel.AddComponent<Renderer>();
		wheel.AddComponent<AudioSource>();
		var scene = new Scene { ball = wheel.AddComponent<Wheel_Controller>(), score = Text<MSCORE>("MSCORE"), coins = Text<CSCORE>("CSCORE") };
		scene.ball.speed = 10;
		scene.ball.minSwipeDistY = 100;
		scene.ball.pauseButton = Button("PauseButton");
		scene.ball.playButton = Button("PlayButton");
		scene.ball.pauseObj = new GameObject("Paused");
		scene.ball.wheel_Destroy_effect = new GameObject("Wheel_Destroy").transform;
		scene.ball.jumpSound = new AudioClip { name = "jump" };
		scene.ball.expSound = new AudioClip { name = "explosion" };
		Engine.Step(Frame);
		return scene;
	}

	static GUIText Text<T>(string name) where T : MonoBehaviour, new()
	{
		var text = new GameObject(name);
		text.AddComponent<T>();
		return text.AddComponent<GUIText>();
	}

	static GUITexture Button(string name)
	{
		var button = new GameObject(name).AddComponent<GUITexture>();
		button.pixelInset = Buttons;
		return button;
	}

	public void Tap(float x, float y) => Stroke(x, y, y);

	// A finger from the middle of the screen 200 px up (1) or down (-1).
	public void Swipe(int direction) => Stroke(640, 360, 360 + 200 * direction);

	// A finger down in one frame and up in the next.
	void Stroke(float x, float y, float upY)
	{
		Finger(x, y, TouchPhase.Began);
		Finger(x, upY, TouchPhase.Ended);
	}

	void Finger(float x, float y, TouchPhase phase)
	{
		Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = phase } };
		Engine.Step(Frame);
	}

	public void Escape()
	{
		Input.keysDown.Add(KeyCode.Escape);
		Engine.Step(Frame);
	}

	public void Wait(float seconds)
	{
		for (var i = 0; i < Math.Round(seconds / Frame); i++)
			Engine.Step(Frame);
	}

	// A row of "Finish" blocks across the track, 3 units ahead of the ball at its height.
	public void Obstacle()
	{
		for (var x = -2.6f; x < 2.7f; x += 1.3f)
		{
			var block = new GameObject("Obstacle") { tag = "Finish" };
			block.AddComponent<Collider>();
			block.transform.position = new Vector3(x, ball.transform.position.y, ball.transform.position.z + 3);
		}
	}
}
