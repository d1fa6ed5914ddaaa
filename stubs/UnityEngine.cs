// Stand-in for the Unity engine. Nothing is drawn; what a player would see is written to the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		protected bool destroyed;
		// Unity's null rule: a destroyed object compares equal to null.
		protected virtual bool Dead => destroyed;
		static bool IsNull (Object o) => (object) o == null || o.Dead;
		public static bool operator == (Object a, Object b) => IsNull (a) ? IsNull (b) : (object) a == b;
		public static bool operator != (Object a, Object b) => !(a == b);

		/// <summary>
		/// Makes an empty object named after the original and ignores the rotation, unlike Unity,
		/// which clones the original with all its components.
		/// </summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject (original.name + "(Clone)");
			Debug.Log (copy.name + " placed at " + (copy.transform.position = position));
			return copy;
		}

		/// <summary>
		/// Marks the object dead at once, whereas Unity's Destroy takes effect only after the
		/// current frame's updates.
		/// </summary>
		public static void Destroy (Object obj)
		{
			obj.destroyed = true;
			Debug.Log (obj.name + " destroyed");
		}

		public static void DestroyImmediate (Object obj) => Destroy (obj);
		public static void DontDestroyOnLoad (GameObject target) => target.keep = true;
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject> ();
		internal bool keep;
		List<MonoBehaviour> components = new List<MonoBehaviour> ();
		public Transform transform = new Transform ();
		public bool activeSelf = true;

		public GameObject (string name)
		{
			this.name = name;
			all.Add (this);
		}

		public void SetActive (bool value) => Debug.Log (name + ((activeSelf = value) ? " shown" : " hidden"));

		public T AddComponent<T> () where T : MonoBehaviour, new ()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public void SendMessage (string methodName, object value = null)
		{
			foreach (var component in components) {
				var method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null && component != null) {
					method.Invoke (component, method.GetParameters ().Length == 0 ? null : new [] { value });
				}
			}
		}

		// The stand-in's own: plays one frame, sending Update and resuming the coroutines that are due.
		public static void PlayFrame (float deltaTime)
		{
			Time.unscaledDeltaTime = deltaTime;
			MonoBehaviour.now += deltaTime;
			foreach (var g in all.ToArray ()) {
				g.SendMessage ("Update");
			}
			foreach (var w in MonoBehaviour.waiting.ToArray ()) {
				if (w.wake <= MonoBehaviour.now + 0.001f && MonoBehaviour.waiting.Remove (w) && w.owner != null) {
					w.owner.StartCoroutine (w.routine);
				}
			}
		}
	}

	public class MonoBehaviour : Object
	{
		internal static float now;
		internal static List<(MonoBehaviour owner, IEnumerator routine, float wake)> waiting = new ();
		public GameObject gameObject;
		protected override bool Dead => destroyed || gameObject == null;

		public void StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext ()) {
				waiting.Add ((this, routine, now + (routine.Current as WaitForSeconds).seconds));
			}
		}
	}

	public class Transform
	{
		public Vector3 position;
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public struct Vector3
	{
		public float x, y, z;
		public override string ToString () => $"({x}, {y}, {z})";
	}

	public struct Quaternion
	{
		public static Quaternion identity;
	}

	public static class Time
	{
		public static float unscaledDeltaTime;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory, unlike Unity, which saves them between runs.
		/// </summary>
		static Dictionary<string, int> ints = new ();
		public static int GetInt (string key, int defaultValue) => ints.GetValueOrDefault (key, defaultValue);
		public static void SetInt (string key, int value) => ints[key] = value;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Unloads every object that DontDestroyOnLoad did not keep.
		public static void LoadScene (int sceneBuildIndex)
		{
			Debug.Log ("Scene " + sceneBuildIndex + " loaded");
			GameObject.all.FindAll (g => !g.keep && g != null).ForEach (Object.Destroy);
		}
	}
}

namespace UnityEngine.EventSystems { }
namespace UnityEngine.UI { }
