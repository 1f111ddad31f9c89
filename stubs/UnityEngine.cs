// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the
// members that the game's scripts call, plus what the host drives in Unity's place: EngineLoop.Frame
// (Start, Update, LateUpdate and Invoke), Input.Press, Application.platform and the scene loaders.
// AndroidJavaClass stands for the device: its activity answers the language from this machine's LANG.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static Object FindObjectOfType (Type type) { return FindObjectsOfType (type).FirstOrDefault (); }
		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType (typeof(T)); }
		public static T[] FindObjectsOfType<T> () where T : Object { return FindObjectsOfType (typeof(T)).Cast<T> ().ToArray (); }
		static IEnumerable<Object> FindObjectsOfType (Type type)
		{
			return GameObject.all.Where (g => g.activeInHierarchy).SelectMany (g => g.components).Where (type.IsInstanceOfType);
		}

		/// <summary>
		/// Destruction happens at once here, while Unity waits for the end of the frame. A
		/// destroyed component also stays in its object's list, so GetComponent can still return
		/// it, though it compares equal to null.
		/// </summary>
		public static void Destroy (Object obj)
		{
			if (obj is GameObject gameObject) gameObject.Kill (); else obj.destroyed = true;
		}
		/// <summary>
		/// Only a GameObject is accepted, so a component throws on the cast, where Unity would keep
		/// the component's whole GameObject.
		/// </summary>
		public static void DontDestroyOnLoad (Object obj) { ((GameObject)obj).keep = true; }
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		internal bool keep;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject (string name)
		{
			this.name = name;
			all.Add (this);
			transform = AddComponent<Transform> ();
		}

		/// <summary>
		/// Only the flag changes, and no OnEnable or OnDisable is called, unlike Unity.
		/// </summary>
		public void SetActive (bool value) { activeSelf = value; }

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }
		public Component AddComponent (Type type)
		{
			var component = (Component)Activator.CreateInstance (type, true);
			component.gameObject = this;
			components.Add (component);
			component.Call ("Awake");
			return component;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }
		public T[] GetComponents<T> () where T : Component { return components.OfType<T> ().ToArray (); }
		public T GetComponentInChildren<T> () where T : Component
		{
			return GetComponent<T> () ?? transform.children.Select (c => c.gameObject.GetComponentInChildren<T> ()).FirstOrDefault (c => c != null);
		}

		// Calls the method on every component that has it, private ones too; a missing argument is null.
		public void SendMessage (string methodName, object value = null)
		{
			bool received = false;
			foreach (var component in components.ToArray ()) {
				received |= component.Call (methodName, value);
			}
			if (!received) Debug.Log ("SendMessage " + methodName + " has no receiver on " + name);
		}

		/// <summary>
		/// The name must match exactly, while Unity also takes a path such as "Parent/Child".
		/// </summary>
		public static GameObject Find (string name) { return all.FirstOrDefault (g => g.name == name && g.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag (string tag) { return all.FirstOrDefault (g => g.tag == tag && g.activeInHierarchy); }

		internal void Kill ()
		{
			destroyed = true;
			all.Remove (this);
			components.ForEach (c => c.destroyed = true);
			foreach (var child in transform.children.ToArray ()) child.gameObject.Kill ();
			transform.parent = null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () where T : Component { return gameObject.GetComponentInChildren<T> (); }

		// Unity calls its messages by name, whatever their access; an exception is logged, as Unity does.
		internal bool Call (string methodName, object value = null)
		{
			var method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return false;
			try {
				method.Invoke (this, method.GetParameters ().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Debug.Log ("Exception in " + GetType ().Name + "." + methodName + ": " + e.InnerException);
			}
			return true;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public void Invoke (string methodName, float time) { EngineLoop.invokes.Add ((this, methodName, Time.time + time)); }
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;

		public Transform parent {
			get { return parentTransform; }
			set { parentTransform?.children.Remove (this); parentTransform = value; value?.children.Add (this); }
		}
		public Vector3 position {
			// Parent rotation and scale are ignored, so the world position is the plain sum of the
			// local positions up the chain.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		/// <summary>
		/// Only the z angle counts here, unlike Unity, where all three rotation axes turn these
		/// vectors.
		/// </summary>
		public Vector3 right { get { var z = localEulerAngles.z * Math.PI / 180; return new Vector3 ((float)Math.Cos (z), (float)Math.Sin (z), 0); } }
		public Vector3 up { get { var z = localEulerAngles.z * Math.PI / 180; return new Vector3 (-(float)Math.Sin (z), (float)Math.Cos (z), 0); } }
		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color (1, 0, 0, 1); } }
	}

	public class Font : Object
	{
		public Font (string name) { this.name = name; }
	}

	public class HideInInspector : Attribute { }

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public enum RuntimePlatform { WindowsEditor, Android }
	public enum KeyCode { Escape }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static void OpenURL (string url) { Debug.Log ("OpenURL " + url); }
	}

	public static class Input
	{
		static HashSet<KeyCode> pressed = new HashSet<KeyCode> ();
		// The host presses a key; it counts as down for the next frame only.
		public static void Press (KeyCode key) { pressed.Add (key); }
		public static bool GetKeyDown (KeyCode key) { return pressed.Contains (key); }
		internal static void Release () { pressed.Clear (); }
	}

	// Kept in PlayerPrefs.txt in the working directory, one "key=value" a line.
	public static class PlayerPrefs
	{
		const string Path = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs = File.Exists (Path)
			? File.ReadAllLines (Path).Select (l => l.Split ('=', 2)).ToDictionary (p => p[0], p => p[1])
			: new Dictionary<string, string> ();

		public static int GetInt (string key, int defaultValue = 0) { return prefs.TryGetValue (key, out var v) ? int.Parse (v) : defaultValue; }
		public static string GetString (string key, string defaultValue = "") { return prefs.TryGetValue (key, out var v) ? v : defaultValue; }
		public static void SetInt (string key, int value) { prefs[key] = value.ToString (); }
		public static void SetString (string key, string value) { prefs[key] = value; }
		public static void Save () { File.WriteAllLines (Path, prefs.Select (p => p.Key + "=" + p.Value)); }
		public static void DeleteAll () { prefs.Clear (); }
	}

	// Plays on awake, as Unity's default is.
	public class AudioSource : MonoBehaviour
	{
		public float volume = 1;
		public bool mute;
		public bool isPlaying { get; private set; } = true;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class CanvasGroup : MonoBehaviour
	{
		public float alpha = 1;
	}

	public class Animator : MonoBehaviour
	{
		public string state;
		public void Play (string stateName) { state = stateName; }
	}

	public class ParticleSystem : MonoBehaviour
	{
		public float time;
		public void Simulate (float t, bool withChildren, bool restart) { time = restart ? t : time + t; }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine (Vector3 from, Vector3 to) { Debug.Log ("Gizmos line " + from + " to " + to); }
	}

	public class AndroidJavaObject : IDisposable
	{
		public T Call<T> (string methodName)
		{
			var lang = Environment.GetEnvironmentVariable ("LANG") ?? "";
			return methodName == "getDeviceLanguage" ? (T)(object)lang.Split ('.')[0] : default;
		}
		public void Dispose () { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) { }
		/// <summary>
		/// Any field name gives a new T, where Unity reads that Java static field.
		/// </summary>
		public T GetStatic<T> (string fieldName) where T : new() { return new T (); }
	}

	// The host's side of the engine: it runs one frame of the given length in seconds.
	public static class EngineLoop
	{
		internal static List<(MonoBehaviour behaviour, string method, float time)> invokes = new List<(MonoBehaviour, string, float)> ();

		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += seconds;
			var behaviours = GameObject.all.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<MonoBehaviour> ().ToList ();
			foreach (var b in behaviours.Where (b => !b.started)) {
				if (Live (b)) { b.started = true; b.Call ("Start"); }
			}
			foreach (var b in behaviours) {
				if (Live (b)) b.Call ("Update");
			}
			foreach (var due in invokes.Where (i => i.time <= Time.time).ToList ()) {
				invokes.Remove (due);
				if (due.behaviour != null) due.behaviour.Call (due.method);
			}
			foreach (var b in behaviours) {
				if (Live (b)) b.Call ("LateUpdate");
			}
			Input.Release ();
		}

		static bool Live (MonoBehaviour b) { return b != null && b.gameObject.activeInHierarchy; }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Text : Graphic
	{
		public string text = "";
		public Font font;
	}

	public class Image : Graphic { }

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public GameObject[] GetRootGameObjects () { return GameObject.all.Where (g => g.transform.parent == null && !g.keep).ToArray (); }
	}

	public static class SceneManager
	{
		// The host registers how each scene is built, as the editor's scene files would.
		public static Dictionary<string, Action> sceneLoaders = new Dictionary<string, Action> ();
		static Scene activeScene;

		public static Scene GetActiveScene () { return activeScene; }

		public static void LoadScene (string sceneName)
		{
			// The scene swap happens within this call, while Unity finishes a LoadScene in the
			// next frame.
			foreach (var root in activeScene.GetRootGameObjects ()) Object.Destroy (root);
			activeScene = new Scene { name = sceneName };
			sceneLoaders[sceneName] ();
		}
	}
}
