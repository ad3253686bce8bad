// Stand-in for the engine's player loop and physics: Step runs one frame, Reset loads an empty level.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public static class Engine
{
	static readonly List<(IEnumerator routine, float due)> routines = new();
	static readonly HashSet<(Rigidbody, Collider)> inside = new();

	// Runs a coroutine up to its next yield; a WaitForSeconds puts it off by that much level time.
	internal static void StartCoroutine(IEnumerator routine)
	{
		if (routine.MoveNext())
			routines.Add((routine, Time.timeSinceLevelLoad + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
	}

	public static void Step(float dt)
	{
		Time.deltaTime = dt;
		Time.timeSinceLevelLoad += dt * Time.timeScale;
		var live = Live<MonoBehaviour>();
		foreach (var behaviour in live.Where(b => !b.started))
		{
			behaviour.started = true;
			behaviour.Receive("Start");
		}
		if (Time.timeScale > 0)
		{
			live.ForEach(b => b.Receive("FixedUpdate"));
			Physics(dt);
		}
		live.ForEach(b => b.Receive("Update"));
		var due = routines.FindAll(r => r.due <= Time.timeSinceLevelLoad);
		routines.RemoveAll(due.Contains);
		due.ForEach(r => StartCoroutine(r.routine));
		live.ForEach(b => b.Receive("LateUpdate"));
		Input.touches = [];
		Input.keysDown.Clear();
	}

	public static void Reset()
	{
		foreach (var o in GameObject.all)
			o.components.ForEach(c => o.destroyed = c.destroyed = true);
		GameObject.all.Clear();
		routines.Clear();
		inside.Clear();
		Time.timeScale = 1;
		Time.timeSinceLevelLoad = 0;
		Input.acceleration = default;
		Input.axes.Clear();
		Application.loadedLevelName = null;
		com.unity3d.player.UnityPlayer.currentActivity = new game.GroupPlayActivity();
		game.GroupPlayActivity.cleanup();
	}

	static List<T> Live<T>() => GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToList();

	static void Physics(float dt)
	{
		var colliders = Live<Collider>();
		foreach (var body in Live<Rigidbody>())
		{
			if (body.constraints == RigidbodyConstraints.FreezeAll)
			{
				body.velocity = default;
				continue;
			}
			// Unity has no ground of its own; here every body not frozen stops at height 0, loses
			// its downward speed and gets OnCollisionStay there.
			body.velocity.y -= 9.81f * dt;
			var p = body.transform.position + body.velocity * dt;
			body.transform.position = p with { y = Math.Max(p.y, 0) };
			if (p.y <= 0)
			{
				body.velocity.y = Math.Max(body.velocity.y, 0);
				body.gameObject.SendMessage("OnCollisionStay");
			}
			foreach (var collider in colliders)
			{
				// Unity tests collider shapes; this stub counts a collider as entered when its
				// position is under 1 unit from the body's.
				if ((collider.transform.position - body.transform.position).magnitude >= 1)
					inside.Remove((body, collider));
				else if (inside.Add((body, collider)))
					body.gameObject.SendMessage("OnTriggerEnter", collider);
			}
		}
	}
}
