// Stand-in for the Unity engine (UnityEngine), which is not rebuilt here: only the engine types that the game's
// scripts call, on a plain scene of GameObjects that the host runs a frame at a time (Engine.Frame).
// Nothing is drawn and there is no physics engine or input device: the host plays those.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// The host's side of the engine: runs a frame, unloads the scene, holds keys down.
	public static class Engine
	{
		public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			int due;
			while ((due = invokes.FindIndex(call => call.time <= Time.time)) >= 0)
			{
				var call = invokes[due];
				invokes.RemoveAt(due);
				call.target.Call(call.method, null);
			}
			foreach (GameObject go in scene.ToArray())
			{
				foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
				{
					if (!go.activeInHierarchy)
					{
						break;
					}
					if (!behaviour.started)
					{
						behaviour.started = true;
						behaviour.Call("Start", null);
					}
					behaviour.Call("Update", null);
				}
			}
		}

		public static void Unload()
		{
			foreach (GameObject go in scene.Where(go => go.activeInHierarchy).ToArray())
			{
				go.Notify("OnDisable");
			}
			scene.Clear();
			invokes.Clear();
			Time.time = 0;
		}
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Does nothing here. Unity keeps the object through scene loads, while Engine.Unload drops
		/// every object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		/// <summary>
		/// Makes an empty object named after the original at that position, ignoring rotation.
		/// Unity copies the original with its components and children.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = new GameObject(original.name + "(Clone)");
			clone.transform.position = position;
			return clone;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public string tag = "Untagged";
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.scene.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		public static GameObject Find(string name)
		{
			return Engine.scene.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		/// <summary>
		/// An undefined tag gives null here, as there is no tag list. Unity throws instead.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			return Engine.scene.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
		}

		/// <summary>
		/// Calls only OnEnable. Unity also calls Awake, before OnEnable, on a component added to an
		/// active object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (activeInHierarchy)
			{
				component.Call("OnEnable", null);
			}
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value)
		{
			GameObject[] before = Engine.scene.Where(go => go.activeInHierarchy).ToArray();
			active = value;
			foreach (GameObject go in Engine.scene.ToArray())
			{
				if (before.Contains(go) != go.activeInHierarchy)
				{
					go.Notify(go.activeInHierarchy ? "OnEnable" : "OnDisable");
				}
			}
		}

		public void SendMessage(string methodName, object value = null)
		{
			Deliver(methodName, value, false);
		}

		internal void Deliver(string methodName, object value, bool upwards)
		{
			bool received = false;
			for (GameObject go = this; go != null; go = upwards ? go.transform.parent?.gameObject : null)
			{
				foreach (Component component in go.components.ToArray())
				{
					received |= component.Call(methodName, value);
				}
			}
			if (!received)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		internal void Notify(string methodName)
		{
			foreach (Component component in components.ToArray())
			{
				component.Call(methodName, null);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
		}

		public Renderer renderer
		{
			get { return gameObject.GetComponent<Renderer>(); }
		}

		public Rigidbody rigidbody
		{
			get { return gameObject.GetComponent<Rigidbody>(); }
		}

		public Collider collider
		{
			get { return gameObject.GetComponent<Collider>(); }
		}

		public void SendMessage(string methodName, object value = null)
		{
			gameObject.Deliver(methodName, value, false);
		}

		public void SendMessageUpwards(string methodName, object value = null)
		{
			gameObject.Deliver(methodName, value, true);
		}

		// Calls this component's method of that name, public or private; false where it has none.
		internal bool Call(string methodName, object value)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (method == null)
			{
				return false;
			}
			method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
			return true;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent;

		/// <summary>
		/// Moves along world axes. Unity's Translate moves along the object's own axes by default.
		/// </summary>
		public void Translate(Vector3 translation)
		{
			position = position + translation;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add((this, methodName, Time.time + time));
		}

		public void CancelInvoke()
		{
			Engine.invokes.RemoveAll(call => call.target == this);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Renderer : Component
	{
		public Material[] materials;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public float mass = 1;

		// One 50 Hz physics step of the force.
		public void AddForce(Vector3 force)
		{
			// Velocity changes at once, with no gravity or later movement. Unity applies a force
			// at the next physics step.
			velocity = velocity + force * (0.02f / mass);
		}
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
	}

	public class Animator : Component
	{
		public void SetTrigger(string name)
		{
			Debug.Log("Animator trigger " + name);
		}
	}

	public class TextMesh : Component
	{
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Debug.Log("Sound " + clip.name);
		}
	}

	public struct Ray
	{
	}

	public struct RaycastHit
	{
	}

	public struct Quaternion
	{
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 left
		{
			get { return new Vector3(-1, 0, 0); }
		}

		public static Vector3 forward
		{
			get { return new Vector3(0, 0, 1); }
		}

		public static Vector3 up
		{
			get { return new Vector3(0, 1, 0); }
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a)
		{
			return new Vector3(-a.x, -a.y, -a.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white
		{
			get { return new Color(1, 1, 1, 1); }
		}

		public static Color red
		{
			get { return new Color(1, 0, 0, 1); }
		}

		public static Color yellow
		{
			get { return new Color(1, 0.92f, 0.016f, 1); }
		}

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			return new Color(a.r * (1 - t) + b.r * t, a.g * (1 - t) + b.g * t, a.b * (1 - t) + b.b * t, a.a * (1 - t) + b.a * t);
		}
	}

	public enum KeyCode
	{
		N
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key)
		{
			return Engine.heldKeys.Contains(key);
		}
	}

	public static class Application
	{
		public static int loadedLevel;

		/// <summary>
		/// Only records the index and logs it. Unity loads the scene and destroys the current one.
		/// </summary>
		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			Debug.Log("LoadLevel " + index);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory only. Unity saves these values to disk.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static string GetString(string key)
		{
			return prefs.GetValueOrDefault(key) as string ?? "";
		}

		public static void SetString(string key, string value)
		{
			prefs[key] = value;
		}

		public static int GetInt(string key)
		{
			return prefs.GetValueOrDefault(key) as int? ?? 0;
		}

		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}
}
