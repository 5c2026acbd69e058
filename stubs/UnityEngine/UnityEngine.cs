// Stand-in for the Unity engine (with its UI and Advertisements modules), which cannot run here:
// only the members the game's scripts call, and Engine, which does the engine's own part
// (templates, assets, frames, collisions) for the example and the tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var model = (GameObject)original;
			var copy = new GameObject(model.name) { active = model.active };
			copy.transform.position = position;
			copy.transform.localScale = model.transform.localScale;
			foreach (var component in model.components)
			{
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour behaviour)
				{
					behaviour.started = false;
				}
				copy.components.Add(clone);
			}
			return copy;
		}

		/// <summary>The object leaves the scene; its members can still be read.</summary>
		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject go)
			{
				go.components.ForEach(c => c.destroyed = true);
				Engine.scene.Remove(go);
			}
		}

		// As in Unity, a destroyed object equals null and tests false.
		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object obj) => !IsNull(obj);
		public override bool Equals(object obj) => base.Equals(obj);
		public override int GetHashCode() => base.GetHashCode();
		static bool IsNull(Object obj) => obj is null || obj.destroyed;
	}

	public class GameObject : Object
	{
		public Transform transform = new Transform();
		internal List<Component> components = new List<Component>();
		internal bool active = true;

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			if (inScene)
			{
				Engine.scene.Add(this);
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public void SetActive(bool value) => active = value;
		public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.active && g.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		internal virtual void Tick() { }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	public class Transform
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);

		/// <summary>Covers a frame's share of the way, deltaTime / smoothTime, and reports the speed it took.</summary>
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
		{
			float next = current + (target - current) * Math.Min(1, Time.deltaTime / smoothTime);
			currentVelocity = (next - current) / Time.deltaTime;
			return next;
		}
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();
		public static float value => (float)generator.NextDouble();
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public class Animator : Component
	{
		public void SetTrigger(string name) { }
		public void ResetTrigger(string name) { }
		public void SetBool(string name, bool value) { }
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public Vector2 velocity;
	}

	public class ParticleSystem : Component
	{
		public float duration = 1;
		float elapsed;
		public bool IsAlive() => elapsed < duration;
		internal override void Tick() => elapsed += Time.deltaTime;
	}

	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance) => Engine.assets.GetValueOrDefault(path);
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static bool quitRequested;
		public static void LoadLevel(string name) => loadedLevelName = name;
		public static void Quit() => quitRequested = true;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) => values.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	/// <summary>The engine's own part: the scene, its assets, its frames and its collisions.</summary>
	public static class Engine
	{
		public static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>A prefab: kept outside the running scene, never started, updated or found.</summary>
		public static GameObject Template(string name) => new GameObject(name, false);
		public static void RegisterAsset(string name, Object asset) => assets[name] = asset;

		/// <summary>Starts each new active behaviour once, then updates every one of them.</summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			var live = scene.Where(g => g.active).SelectMany(g => g.components).ToList();
			foreach (var behaviour in live.OfType<MonoBehaviour>().Where(b => !b.started && !b.destroyed))
			{
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			foreach (var component in live.Where(c => !c.destroyed && c.gameObject.active))
			{
				component.Tick();
				if (component is MonoBehaviour behaviour)
				{
					Call(behaviour, "Update");
				}
			}
		}

		/// <summary>Tells the behaviours of the object hit that other ran into it.</summary>
		public static void Collide(GameObject hit, GameObject other)
		{
			foreach (var behaviour in hit.components.OfType<MonoBehaviour>().ToList())
			{
				Call(behaviour, "OnCollisionEnter2D", new Collision2D { gameObject = other });
			}
		}

		/// <summary>Unloads the scene: every object in it is destroyed.</summary>
		public static void Clear() => scene.ToList().ForEach(Object.Destroy);

		// Unity calls these methods by name, private ones too.
		static void Call(MonoBehaviour behaviour, string method, params object[] args) =>
			behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}

namespace UnityEngine.Advertisements
{
	/// <summary>Stand-in for the ad service: ready once initialized; showing an ad prints a line.</summary>
	public static class Advertisement
	{
		static bool initialized;
		public static void Initialize(string gameId) => initialized = true;
		public static bool IsReady() => initialized;
		public static void Show() => Console.WriteLine("Advertisement shown");
	}
}
