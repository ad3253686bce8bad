// Stand-in for the Unity engine's objects and components; messages are called by name, as the engine does.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

#pragma warning disable CS0660, CS0661
public class Object
{
	public string name;
	internal bool destroyed;

	// As in the engine, an object destroyed with its level compares equal to null.
	public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
	public static bool operator !=(Object a, Object b) => !(a == b);

	// A copy of a component's object, named name + "(Clone)", placed there; gives back its transform.
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
	{
		// Unity clones the whole object with its components; this stub makes an empty object
		// holding only a Transform and returns that Transform.
		var copy = new GameObject(((Component)original).gameObject.name + "(Clone)").transform;
		copy.position = position;
		copy.rotation = rotation;
		return copy;
	}
}

public class GameObject : Object
{
	internal static readonly List<GameObject> all = new();
	internal readonly List<Component> components = new();
	public string tag;
	public Transform transform;
	public bool activeSelf { get; private set; } = true;

	public GameObject(string name)
	{
		this.name = name;
		all.Add(this);
		transform = AddComponent<Transform>();
	}

	public GameObject gameObject => this;
	public void SetActive(bool value) => activeSelf = value;
	/// <summary>
	/// Unity's Find returns only active objects; this one also finds inactive ones.
	/// </summary>
	public static GameObject Find(string name) => all.Find(o => o.name == name);
	public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

	public T AddComponent<T>() where T : Component, new()
	{
		var component = new T { gameObject = this };
		components.Add(component);
		component.Receive("Awake");
		return component;
	}

	public void SendMessage(string method, object arg = null)
	{
		// Unity logs an error when no component has the method; here such a message is ignored.
		foreach (var component in components.ToArray())
			component.Receive(method, arg);
	}
}

public class Component : Object
{
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public string tag => gameObject.tag;
	public GUIText guiText => gameObject.GetComponent<GUIText>();
	public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
	public Renderer renderer => gameObject.GetComponent<Renderer>();
	public AudioSource audio => gameObject.GetComponent<AudioSource>();

	// Calls the method of that name, private too; one that gives an IEnumerator runs as a coroutine.
	internal void Receive(string method, object arg = null)
	{
		var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg }) is IEnumerator routine)
			Engine.StartCoroutine(routine);
	}
}

public class Behaviour : Component { public bool enabled = true; }
public class MonoBehaviour : Behaviour { internal bool started; }
public class Transform : Component { public Vector3 position; public Quaternion rotation; }
public class Renderer : Component { public bool enabled = true; }
public class Collider : Component { }
public class AudioClip : Object { }
public class GUIText : Behaviour { public string text; }

public class AudioSource : Component { public AudioClip lastPlayed; public void PlayOneShot(AudioClip clip) => lastPlayed = clip; }
public class GUITexture : Behaviour { public Rect pixelInset; public bool HitTest(Vector2 point) => pixelInset.Contains(point); }

public enum RigidbodyConstraints { None, FreezeAll }

public class Rigidbody : Component
{
	public Vector3 velocity;
	public RigidbodyConstraints constraints;
	public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
}
