// Stand-in for the Unity engine: the members the game's scripts call, plus Engine, the loop and scene
// that the host (the example, the tests) drives in Unity's place. Math is handed on to
// System.Numerics in Unity's conventions (left-handed, degrees, Euler applied Z, then X, then Y).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Only a null reference is false here; Unity also gives false for a destroyed object.
		/// </summary>
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		public List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.scene.Add(this);
			transform = AddComponent<Transform>();
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public void SendMessage(string methodName, object value = null)
		{
			// A method that no component has is skipped silently, whereas Unity's SendMessage by
			// default logs an error when nothing receives it.
			foreach (Component component in components.ToArray())
				Engine.Call(component, methodName, value);
		}

		public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.activeSelf && g.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		List<(IEnumerator routine, double at)> waiting = new List<(IEnumerator, double)>();

		public void StartCoroutine(IEnumerator routine)
		{
			// A yield other than WaitForSeconds resumes at the current time, so a routine started
			// before the coroutine step resumes in that same frame; Unity resumes a yield return
			// null in the next frame.
			if (routine.MoveNext())
				waiting.Add((routine, Engine.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		internal void RunCoroutines()
		{
			foreach (var wait in waiting.ToArray())
				if (wait.at <= Engine.time)
				{
					waiting.Remove(wait);
					StartCoroutine(wait.routine);
				}
		}
	}

	/// <summary>
	/// The loop and scene that Unity runs; the host lays out a scene, then plays frames.
	/// </summary>
	public static class Engine
	{
		public static List<GameObject> scene = new List<GameObject>();
		public static double time;
		public static List<string> urlsOpened = new List<string>();
		public static bool quit;
		public static int? sceneAsked;

		/// <summary>
		/// Ends the current scene: its objects and their coroutines are gone.
		/// </summary>
		public static void Clear()
		{
			scene.Clear();
			sceneAsked = null;
		}

		/// <summary>
		/// Awake, then Start, then FixedUpdate, Update, the coroutines due and LateUpdate, each on
		/// every behaviour in turn.
		/// </summary>
		public static void Frame(float seconds)
		{
			// FixedUpdate runs once per frame with this frame's step, not on Unity's own fixed
			// clock.
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			// Awake waits for the next Frame here, while Unity calls it inside AddComponent on an
			// active object.
			foreach (MonoBehaviour b in Live(false).Where(b => !b.awoken))
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			foreach (MonoBehaviour b in Live(true).Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			// Coroutines go on while their behaviour is disabled, as long as its object is active.
			foreach (string step in new[] { "FixedUpdate", "Update", null, "LateUpdate" })
				foreach (MonoBehaviour b in Live(step != null))
					if (step == null)
						b.RunCoroutines();
					else
						Call(b, step);
		}

		static List<MonoBehaviour> Live(bool enabledOnly) => scene.Where(g => g.activeSelf)
			.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled || !enabledOnly).ToList();

		internal static void Call(object target, string methodName, object value = null)
		{
			MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;

		public Vector3 up => rotation * new Vector3(0, 1, 0);

		public Vector3 eulerAngles
		{
			get
			{
				// Rotation = Y * X * Z, so forward gives X and Y, and right and up give Z.
				Vector3 f = rotation * new Vector3(0, 0, 1), r = rotation * new Vector3(1, 0, 0);
				return new Vector3(Angle(MathF.Asin(Mathf.Clamp(-f.y, -1, 1))), Angle(MathF.Atan2(f.x, f.z)), Angle(MathF.Atan2(r.y, up.y)));
			}
		}

		static float Angle(float radians) => (radians * Mathf.Rad2Deg + 360) % 360;

		public Vector3 TransformPoint(float x, float y, float z) => position + rotation * new Vector3(x, y, z);
	}

	public class Rigidbody : Component
	{
		public bool freezeRotation;
	}

	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0;
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
	}

	public class Collider : Component
	{
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public float magnitude => MathF.Sqrt(x * x + y * y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
		public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
		public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => N.Vector3.Lerp(a, b, Mathf.Clamp(t, 0, 1));

		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public struct Quaternion
	{
		N.Quaternion q;

		public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };

		public static Quaternion Euler(float x, float y, float z) =>
			new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad) };

		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			N.Vector3 z = N.Vector3.Normalize(forward), x = N.Vector3.Normalize(N.Vector3.Cross(upwards, z)), y = N.Vector3.Cross(z, x);
			return new Quaternion { q = N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)) };
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion { q = N.Quaternion.Slerp(a.q, b.q, Mathf.Clamp(t, 0, 1)) };

		public static Vector3 operator *(Quaternion rotation, Vector3 point) => N.Vector3.Transform(point, rotation.q);
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;

		public static float Abs(float f) => Math.Abs(f);
		/// <summary>
		/// Math.Clamp throws when min exceeds max; Unity's Mathf.Clamp does not.
		/// </summary>
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
	}

	public static class Time
	{
		public static float deltaTime, timeScale = 1f;
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	/// <summary>
	/// Input state, set by the host for the frames it plays.
	/// </summary>
	public static class Input
	{
		public static HashSet<string> keysHeld = new HashSet<string>();
		public static Touch[] touches = new Touch[0];

		public static int touchCount => touches.Length;
		public static bool GetKey(string name) => keysHeld.Contains(name);
		public static Touch GetTouch(int index) => touches[index];
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class Application
	{
		public static string persistentDataPath = ".";

		public static void OpenURL(string url) { Engine.urlsOpened.Add(url); }
		public static void Quit() { Engine.quit = true; }
		public static void LoadLevel(int index) { Engine.sceneAsked = index; }
	}

	public class SerializeField : Attribute
	{
	}

	public struct NetworkPlayer
	{
	}

	public struct NetworkViewID
	{
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) { Application.LoadLevel(sceneBuildIndex); }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current = new EventSystem();
		/// <summary>
		/// The fingers that the host has over UI.
		/// </summary>
		public HashSet<int> pointersOverUI = new HashSet<int>();

		public bool IsPointerOverGameObject(int pointerId) => pointersOverUI.Contains(pointerId);
	}
}
