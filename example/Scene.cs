using System;
using UnityEngine;

// The game's scene as the scene file would hold it, and the device's part: fingers, keys and frames at
// 50 a second. The example and the tests both play through it.
public class Scene
{
	public const float Frame = 0.02f;
	// The pause and play buttons share one place on a 1280 x 720 screen, counted from the bottom left.
	public static readonly Rect Buttons = new(1200, 640, 80, 80);

	public Wheel_Controller ball;
	public GUIText score, coins;

	// A new level with the game's objects, inspector values included, after its first frame.
	public static Scene Build()
	{
		Engine.Reset();
		var wheel = new GameObject("Wheel");
		wheel.AddComponent<Rigidbody>();
		wheel.AddComponent<Renderer>();
		wheel.AddComponent<AudioSource>();
		var ball = wheel.AddComponent<Wheel_Controller>();
		ball.speed = 10;
		ball.minSwipeDistY = 100;
		ball.pauseButton = Button();
		ball.playButton = Button();
		ball.pauseObj = new GameObject("Paused");
		ball.wheel_Destroy_effect = new GameObject("Wheel_Destroy").transform;
		ball.jumpSound = new AudioClip { name = "jump" };
		ball.expSound = new AudioClip { name = "explosion" };
		var scene = new Scene { ball = ball, score = Text<MSCORE>(), coins = Text<CSCORE>() };
		Engine.Step(Frame);
		return scene;
	}

	static GUIText Text<T>() where T : MonoBehaviour, new()
	{
		var text = new GameObject(typeof(T).Name);
		text.AddComponent<T>();
		return text.AddComponent<GUIText>();
	}

	static GUITexture Button()
	{
		var button = new GameObject("Button").AddComponent<GUITexture>();
		button.pixelInset = Buttons;
		return button;
	}

	public void Tap(float x, float y) => Stroke(x, y, y);

	// A finger from the middle 200 px up (1) or down (-1).
	public void Swipe(int direction) => Stroke(640, 360, 360 + 200 * direction);

	// A finger down in one frame and up in the next.
	void Stroke(float x, float y, float upY)
	{
		Input.touches = new[] { new Touch { position = new(x, y), phase = TouchPhase.Began } };
		Engine.Step(Frame);
		Input.touches = new[] { new Touch { position = new(x, upY), phase = TouchPhase.Ended } };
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
