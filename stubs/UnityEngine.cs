// Stand-in for the Unity engine, which does not run here. It holds only the members that src/, the game program
// and the tests call, and lets the scripts run: objects, scenes made in code, a frame loop that the game program
// drives, triggers by distance, invokes, coroutines, and PlayerPrefs kept in a file. Nothing is drawn or played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static T FindObjectOfType<T> () where T : Component
		{
			return Engine.Active ().SelectMany (o => o.components).OfType<T> ().FirstOrDefault ();
		}

		public static void Destroy (Object obj, float t = 0)
		{
			Engine.After (t, () => Engine.Remove (obj));
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> components = new List<Component> ();

		public GameObject (string name, GameObject parent = null)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			if (parent != null) {
				transform.parent = parent.transform;
				parent.transform.children.Add (transform);
			}
			Engine.objects.Add (this);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			if (component is MonoBehaviour script && !Engine.building && activeInHierarchy)
				Engine.Awake (script);
			return component;
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Engine.Active ().FirstOrDefault (o => o.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	/// <summary>Positions are world positions: moving a parent does not move its children.</summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		internal Transform parent;
		internal List<Transform> children = new List<Transform> ();

		public int childCount => children.Count;

		public Transform GetChild (int index)
		{
			return children [index];
		}

		/// <summary>Moves along the facing: z forward, x to its right, y up.</summary>
		public void Translate (float x, float y, float z)
		{
			var f = rotation.forward;
			position += new Vector3 (f.x * z + f.z * x, f.y * z + y, f.z * z - f.x * x);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		/// <summary>A disabled script gets no Update.</summary>
		public bool enabled = true;

		public void Invoke (string methodName, float time)
		{
			Engine.After (time, () => Engine.Call (this, methodName));
		}

		public void StartCoroutine (IEnumerator routine)
		{
			Engine.routines.Add (routine);
			Engine.Step (routine);
		}

		public void StopCoroutine (IEnumerator routine)
		{
			Engine.routines.Remove (routine);
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude => MathF.Sqrt (x * x + y * y + z * z);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
	}

	/// <summary>Holds only a facing direction, which is all that the scripts turn and move by.</summary>
	public struct Quaternion
	{
		internal Vector3 forward;

		public static Quaternion identity => new Quaternion { forward = new Vector3 (0, 0, 1) };

		public static Quaternion LookRotation (Vector3 forward)
		{
			return forward.magnitude == 0 ? identity : new Quaternion { forward = forward * (1 / forward.magnitude) };
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp (t, 0, 1);
			return LookRotation (a.forward * (1 - t) + b.forward * t);
		}
	}

	public struct Color
	{
		public float r, g, b;

		Color (float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
		}

		public static Color red => new Color (1, 0, 0);
		public static Color green => new Color (0, 1, 0);
		public static Color white => new Color (1, 1, 1);
	}

	public class Collider : Component
	{
	}

	public class Camera : Component
	{
		public static Camera main => GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent<Camera> ();
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public bool playOnAwake = true;

		public void PlayOneShot (AudioClip clip, float volumeScale)
		{
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Animator : Component
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value)
		{
			bools [name] = value;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class QualitySettings
	{
		static int level;

		public static void SetQualityLevel (int index)
		{
			level = index;
		}

		public static int GetQualityLevel ()
		{
			return level;
		}
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		/// <summary>Set by Quit; the game program's loop ends on it.</summary>
		public static bool hasQuit;

		public static void Quit ()
		{
			hasQuit = true;
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("[would open " + url + "]");
		}
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		/// <summary>The key that the game program holds for the frame being run.</summary>
		public static KeyCode? heldKey;

		public static bool GetKey (KeyCode key)
		{
			return heldKey == key;
		}
	}

	/// <summary>
	/// Values are read from the file that Open names and written back to it on each change. As in the engine, a key
	/// stored as one type reads as the default through another type's getter.
	/// </summary>
	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, object> values = new Dictionary<string, object> ();

		public static void Open (string path)
		{
			file = path;
			values.Clear ();
			if (File.Exists (path))
				foreach (var line in File.ReadAllLines (path)) {
					var parts = line.Split ('\t', 3);
					values [parts [0]] = parts [1] == "int" ? int.Parse (parts [2]) : parts [2];
				}
		}

		public static int GetInt (string key) => values.GetValueOrDefault (key) is int value ? value : 0;
		public static string GetString (string key) => values.GetValueOrDefault (key) as string ?? "";
		public static void SetInt (string key, int value) => Set (key, value);
		public static void SetString (string key, string value) => Set (key, value);

		static void Set (string key, object value)
		{
			values [key] = value;
			Directory.CreateDirectory (Path.GetDirectoryName (file));
			File.WriteAllLines (file, values.Select (v => v.Key + "\t" + (v.Value is int ? "int" : "string") + "\t" + v.Value));
		}
	}

	/// <summary>
	/// The engine's own part, which the game program drives: the scenes in build order, the loaded scene's objects,
	/// and the frame loop with its triggers, invokes, coroutines and delayed destroys, all timed in game time.
	/// </summary>
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static HashSet<IEnumerator> routines = new HashSet<IEnumerator> ();
		internal static bool building;
		internal static Scene scene;
		internal static int? pending;
		static List<(string name, Action build)> scenes = new List<(string, Action)> ();
		static List<(double due, Action act)> timers = new List<(double, Action)> ();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)> ();
		static double time;

		public static void AddScene (string name, Action build)
		{
			scenes.Add ((name, build));
		}

		internal static int IndexOf (string name)
		{
			int index = scenes.FindIndex (s => s.name == name);
			if (index < 0)
				throw new ArgumentException ("Scene '" + name + "' is not in the build");
			return index;
		}

		/// <summary>Drops the old scene with its invokes and coroutines, makes the new one and awakes it.</summary>
		public static void Load (string name)
		{
			int index = IndexOf (name);
			objects.Clear ();
			routines.Clear ();
			timers.Clear ();
			contacts.Clear ();
			pending = null;
			scene = new Scene (name, index);
			building = true;
			scenes [index].build ();
			building = false;
			AwakeAll ();
		}

		/// <summary>Runs one frame of the given length in real seconds.</summary>
		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			AwakeAll ();
			var scripts = Scripts ();
			foreach (var script in scripts)
				if (!script.started && script.gameObject.activeInHierarchy) {
					script.started = true;
					Call (script, "Start");
				}
			foreach (var script in scripts)
				if (script.started && script.enabled && script.gameObject.activeInHierarchy)
					Call (script, "Update");
			Touch ();
			// A small margin keeps a sum of float frame lengths from falling just short of a due time.
			foreach (var timer in timers.Where (t => t.due <= time + 1e-4).ToList ()) {
				timers.Remove (timer);
				timer.act ();
			}
			if (pending != null)
				Load (scenes [pending.Value].name);
		}

		/// <summary>The scripts on the loaded scene's active objects.</summary>
		public static List<MonoBehaviour> Scripts ()
		{
			return Active ().SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}

		internal static List<GameObject> Active ()
		{
			return objects.Where (o => o.activeInHierarchy).ToList ();
		}

		static void AwakeAll ()
		{
			MonoBehaviour script;
			while ((script = Scripts ().FirstOrDefault (s => !s.awoken)) != null)
				Awake (script);
		}

		internal static void Awake (MonoBehaviour script)
		{
			script.awoken = true;
			Call (script, "Awake");
		}

		/// <summary>Colliders touch within 1.5 units; each pair that starts touching gets OnTriggerEnter on both sides.</summary>
		static void Touch ()
		{
			var colliders = Active ().SelectMany (o => o.components.OfType<Collider> ()).ToList ();
			var touching = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if ((colliders [i].transform.position - colliders [j].transform.position).magnitude < 1.5f)
						touching.Add ((colliders [i], colliders [j]));
			foreach (var (a, b) in touching.Except (contacts).ToList ()) {
				foreach (var script in a.gameObject.components.OfType<MonoBehaviour> ().ToList ())
					Call (script, "OnTriggerEnter", b);
				foreach (var script in b.gameObject.components.OfType<MonoBehaviour> ().ToList ())
					Call (script, "OnTriggerEnter", a);
			}
			contacts = touching;
		}

		internal static void After (float seconds, Action act)
		{
			timers.Add ((time + seconds, act));
		}

		internal static void Step (IEnumerator routine)
		{
			if (!routines.Contains (routine))
				return;
			try {
				if (!routine.MoveNext ()) {
					routines.Remove (routine);
					return;
				}
			} catch (Exception e) {
				routines.Remove (routine);
				Report (e);
				return;
			}
			After ((routine.Current as WaitForSeconds)?.seconds ?? 0, () => Step (routine));
		}

		/// <summary>Calls a script's method, private ones too, if it has one; what it throws is printed, as the engine logs it.</summary>
		internal static void Call (MonoBehaviour script, string method, params object[] args)
		{
			try {
				script.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (script, args);
			} catch (TargetInvocationException e) {
				Report (e.InnerException);
			}
		}

		static void Report (Exception e)
		{
			Console.WriteLine (e.GetType ().Name + ": " + e.Message);
		}

		internal static void Remove (Object obj)
		{
			if (obj is Component component)
				component.gameObject.components.Remove (component);
			else if (obj is GameObject gameObject) {
				gameObject.transform.parent?.children.Remove (gameObject.transform);
				Drop (gameObject.transform);
			}
		}

		static void Drop (Transform transform)
		{
			objects.Remove (transform.gameObject);
			foreach (var child in transform.children)
				Drop (child);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal Scene (string name, int buildIndex)
		{
			this.name = name;
			this.buildIndex = buildIndex;
		}

		public string name { get; }
		public int buildIndex { get; }
	}

	/// <summary>A scene asked for loads at the end of the frame; an unknown name is an error that says it.</summary>
	public static class SceneManager
	{
		public static void LoadScene (string sceneName)
		{
			Engine.pending = Engine.IndexOf (sceneName);
		}

		public static void LoadScene (int sceneBuildIndex)
		{
			Engine.pending = sceneBuildIndex;
		}

		public static void LoadSceneAsync (string sceneName)
		{
			LoadScene (sceneName);
		}

		public static Scene GetActiveScene ()
		{
			return Engine.scene;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Button : Component
	{
		public bool interactable = true;
	}
}
