// Stand-in for the engine's values and services; Input is the device, set before a frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public struct Vector2(float x, float y)
{
	public float x = x, y = y;
}

public struct Vector3(float x, float y, float z)
{
	public float x = x, y = y, z = z;
	public static Vector3 up => new(0, 1, 0);
	public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
	public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
	public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion { }

public struct Rect(float x, float y, float width, float height)
{
	public float x = x, y = y, width = width, height = height;
	public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
}

public static class Mathf
{
	public static float Round(float f) => MathF.Round(f);
	public static float Sign(float f) => f >= 0 ? 1 : -1;
}

public static class Time { public static float timeScale = 1, timeSinceLevelLoad, deltaTime; }

public enum TouchPhase { Began, Ended }
public enum KeyCode { Escape }

public struct Touch { public Vector2 position; public TouchPhase phase; }

public static class Input
{
	public static Vector3 acceleration;
	public static readonly Dictionary<string, float> axes = new();
	public static readonly HashSet<KeyCode> keysDown = new();
	public static Touch[] touches = [];
	public static int touchCount => touches.Length;
	/// <summary>
	/// Unity throws for an axis name that is not set up; this stub gives 0.
	/// </summary>
	public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
	public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
}

public class WaitForSeconds(float seconds) { internal readonly float seconds = seconds; }

public static class Application
{
	public static string loadedLevelName;
	/// <summary>
	/// Unity loads the new level, replacing its objects; this stub only records the name.
	/// </summary>
	public static void LoadLevel(string name) => loadedLevelName = name;
}

// Kept in a text file in the working folder, so the next run sees them.
public static class PlayerPrefs
{
	const string path = "PlayerPrefs.txt";

	static Dictionary<string, int> Load() =>
		File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new();

	public static int GetInt(string key) => Load().GetValueOrDefault(key);
	public static void DeleteAll() => File.Delete(path);

	public static void SetInt(string key, int value)
	{
		var prefs = Load();
		prefs[key] = value;
		File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
	}
}

public static class Debug { public static void LogError(object message) => Console.Error.WriteLine(message); }
