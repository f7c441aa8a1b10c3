// Stand-in for the Unity engine's API (UnityEngine, UnityEngine.SceneManagement, UnityEngine.UI):
// only the members that the game's scripts, the other stand-ins and the example call. Objects live
// in memory and nothing is drawn; the example does the engine's part of calling the scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { name = name, gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Calls the method of that name, public or not, on each component that has it, passing the
		/// value to a method that takes one. A switched-off behaviour gets no message here.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in components.ToArray())
			{
				if (component is Behaviour behaviour && !behaviour.enabled)
					continue;
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
			}
		}
	}

	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent { get; private set; }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform newParent)
		{
			parent = newParent;
			newParent.children.Add(this);
		}
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public record struct Quaternion(float x, float y, float z, float w)
	{
		public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

		/// <summary>A turn of angle degrees about a unit axis.</summary>
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float half = angle * MathF.PI / 360f, sin = MathF.Sin(half);
			return new Quaternion(axis.x * sin, axis.y * sin, axis.z * sin, MathF.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>In memory only: the values last as long as the process.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key) => prefs.TryGetValue(key, out object value) && value is int number ? number : 0;
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key) => prefs.TryGetValue(key, out object value) && value is string text ? text : "";
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void Save() { }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Application
	{
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	/// <summary>Every frame takes the same fixed time.</summary>
	public static class Time
	{
		public static float deltaTime = 0.02f;
	}

	public class AudioSource : Behaviour { }
	public class AudioClip : Object { }
	public class Rigidbody : Component { public bool isKinematic; }
	public class Collider : Component
	{
		/// <summary>The Rigidbody on this object or on its nearest parent that has one.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() is Rigidbody body)
						return body;
				return null;
			}
		}
	}

	public class MeshRenderer : Behaviour { public Material material; }
	public class Material : Object { }

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public class WaitForSeconds
	{
		public WaitForSeconds(float seconds) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	/// <summary>Loading a scene makes it the active one and prints it; the example builds its objects.</summary>
	public static class SceneManager
	{
		static Scene active;
		public static Scene GetActiveScene() => active;

		public static void LoadScene(string sceneName)
		{
			active.name = sceneName;
			Console.WriteLine("LoadScene: " + sceneName);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text; }
	public class Slider : Behaviour { public float value; }
}
