// Stand-in for the Unity engine, which cannot be had here: only the members that src/ and the start
// call. Engine.Frame plays Unity's player loop; there is no renderer, physics, audio device, Android
// or sign-in service, so those members do the plain part of their work and say so where it matters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI
{
}

namespace UnityEngine
{
	/// <summary>
	/// Unity's player loop: the start and the tests call Frame where Unity would run a frame.
	/// </summary>
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static int frameCount;

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			frameCount++;
			ForEachRunning(b => { if (!b.started) { b.started = true; Call(b, "Start"); } });
			ForEachRunning(b => Call(b, "Update"));
			ForEachRunning(b => b.Resume());
			foreach (AsyncOperation op in loads.ToArray())
				op.Next();
		}

		static void ForEachRunning(Action<MonoBehaviour> action)
		{
			foreach (GameObject go in objects.ToArray())
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
					if (b != null && go.activeSelf && b.enabled)
						action(b);
		}

		/// <summary>
		/// Calls a lifecycle or message method by name, private or not, as Unity does.
		/// </summary>
		internal static void Call(object target, string method, params object[] args)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// A GameObject goes with its components, whose coroutines stop; a destroyed Object compares
		/// equal to null.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null)
				return;
			obj.destroyed = true;
			if (obj is GameObject go)
			{
				foreach (Component c in go.components.ToArray())
					Destroy(c);
				Engine.objects.Remove(go);
			}
			else if (obj is Component component)
				component.gameObject.components.Remove(component);
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = new GameObject(original.name + "(Clone)");
			clone.tag = original.tag;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// Loading a level unloads nothing here, so there is nothing to keep.
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed;
			bool bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public class GameObject : Object
	{
		public Transform transform;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		/// <summary>
		/// The first activation wakes the components that were added while the object was inactive.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value)
				foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
					Wake(b);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (activeSelf && component is MonoBehaviour b)
				Wake(b);
			return component;
		}

		static void Wake(MonoBehaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Engine.Call(b, "Awake");
			}
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				Engine.Call(c, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	/// <summary>
	/// There are no parents here, so the local position is the position.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;

		public Vector3 localPosition
		{
			get { return position; }
			set { position = value; }
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		List<Coroutine> routines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { routine = routine };
			routines.Add(coroutine);
			Step(coroutine);
			return coroutine;
		}

		public void StopCoroutine(Coroutine coroutine)
		{
			routines.Remove(coroutine);
		}

		void Step(Coroutine coroutine)
		{
			coroutine.frame = Engine.frameCount;
			if (!coroutine.routine.MoveNext())
			{
				routines.Remove(coroutine);
				return;
			}
			WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
			coroutine.wakeAt = Time.time + (wait == null ? 0 : wait.seconds);
		}

		/// <summary>
		/// Resumes, once a frame, the coroutines whose wait is over; a plain yield waits one frame.
		/// </summary>
		internal void Resume()
		{
			foreach (Coroutine coroutine in routines.ToArray())
				if (this != null && routines.Contains(coroutine) && coroutine.frame < Engine.frameCount && Time.time >= coroutine.wakeAt)
					Step(coroutine);
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal float wakeAt;
		internal int frame;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// A level load: progress rises each frame up to 0.9 and holds there until the scene may be
	/// activated.
	/// </summary>
	public class AsyncOperation
	{
		public float progress;
		public bool allowSceneActivation = true;
		internal string level;

		internal void Next()
		{
			if (progress < 0.9f)
				progress = Math.Min(0.9f, progress + 0.01f);
			else if (allowSceneActivation)
			{
				progress = 1;
				Application.loadedLevelName = level;
				Engine.loads.Remove(this);
				Console.WriteLine("Level " + level + " loaded");
			}
		}
	}

	public static class Application
	{
		public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TappingGame")).FullName;
		public static string loadedLevelName;

		public static AsyncOperation LoadLevelAsync(string level)
		{
			AsyncOperation op = new AsyncOperation { level = level };
			Engine.loads.Add(op);
			return op;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString()
		{
			return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		/// <summary>
		/// Both ends can be drawn.
		/// </summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * (float)(random.Next(int.MaxValue) / (double)(int.MaxValue - 1));
		}

		/// <summary>
		/// The upper end is never drawn.
		/// </summary>
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}

		/// <summary>
		/// A uniformly random unit quaternion (Shoemake's method).
		/// </summary>
		public static Quaternion rotation
		{
			get
			{
				double u1 = random.NextDouble(), u2 = 2 * Math.PI * random.NextDouble(), u3 = 2 * Math.PI * random.NextDouble();
				double a = Math.Sqrt(1 - u1), b = Math.Sqrt(u1);
				return new Quaternion { x = (float)(a * Math.Sin(u2)), y = (float)(a * Math.Cos(u2)), z = (float)(b * Math.Sin(u3)), w = (float)(b * Math.Cos(u3)) };
			}
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool multiTouchEnabled = true;
	}

	/// <summary>
	/// No renderer here: screen pixels are taken as world units.
	/// </summary>
	public class Camera : Component
	{
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}
	}

	public class Collider : Component
	{
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// No audio device here: Play only marks the source playing.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	/// <summary>
	/// No Android here: a static call only prints which one it was, and there is no Java object to release.
	/// </summary>
	public class AndroidJavaObject : IDisposable
	{
		string className;

		public AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Console.WriteLine(className + "." + methodName);
		}

		public void Dispose()
		{
		}
	}

	public static class Social
	{
		public static LocalUser localUser = new LocalUser();
	}

	/// <summary>
	/// No sign-in service here: every sign-in fails.
	/// </summary>
	public class LocalUser
	{
		public void Authenticate(Action<bool> callback)
		{
			Console.WriteLine("Social.localUser.Authenticate: no sign-in service here, false");
			callback(false);
		}
	}
}
