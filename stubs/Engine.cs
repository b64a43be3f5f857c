// Stand-in for the Unity engine (not Unity itself): the frame loop and scene loading that the host
// drives, time, input, the web page, saved preferences and the log, with only the members that the
// game, its host and its tests call.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public const float frameTime = 1f / 30f;
		public static int frameCount;
		public static TextWriter output = System.Console.Out;
		public static readonly string[] layerNames = new string[32];
		// What OnGUI drew in the last frame, a line an element.
		public static readonly List<string> drawn = new List<string>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<Object, float> doomed = new Dictionary<Object, float>();
		static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
		static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();

		public static void addScene (string name, System.Action build) { scenes[name] = build; }
		public static void prefsFile (string path) { PlayerPrefs.open(path); }

		// Marks an object as a prefab: it can be instantiated and takes no part in the frame loop.
		public static GameObject prefab (GameObject g) {
			g.template = true;
			return g;
		}

		public static GameObject[] live () { return objects.Where(g => g.inScene).ToArray(); }
		public static GameObject find (string name) { return live().FirstOrDefault(g => g.name == name); }
		internal static T[] components<T> () where T : Component {
			return live().SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		public static void frame () {
			frameCount++;
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			MonoBehaviour[] all = components<MonoBehaviour>();
			foreach (MonoBehaviour b in all)
				if (!b.gone && b.enabled && !b.started) {
					b.started = true;
					b.call("Start");
				}
			foreach (MonoBehaviour b in all)
				if (b.running) b.call("Update");
			foreach (MonoBehaviour b in components<MonoBehaviour>())
				foreach (Routine r in b.routines.ToArray())
					if (!b.gone && r.due && !r.step()) b.routines.Remove(r);
			Physics.step();
			foreach (Animation a in components<Animation>()) a.advance(Time.deltaTime);
			drawn.Clear();
			GUI.sliders = 0;
			foreach (MonoBehaviour b in components<MonoBehaviour>())
				if (b.running) b.call("OnGUI");
			GUI.click = null;
			GUI.slide = 0;
			Object due;
			while ((due = doomed.Where(d => d.Value <= Time.time).Select(d => d.Key).FirstOrDefault()) is object)
				destroyNow(due);
			Input.down.Clear();
			Input.mouseX = Input.mouseY = 0;
		}

		public static void run (float seconds) {
			for (int i = Mathf.CeilToInt(seconds / frameTime - 0.001f); i > 0; i--) frame();
		}

		// Empties the world, as at a fresh start; the registered scenes stay.
		public static void reset () {
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear();
			doomed.Clear();
			drawn.Clear();
			Input.held.Clear();
			Input.down.Clear();
			frameCount = 0;
			Time.time = 0;
			Time.timeScale = 1;
		}

		// Input from the host. A press lasts one frame, which it runs.
		public static void press (string name) {
			Input.down.Add(name);
			frame();
		}
		public static void hold (string name) {
			Input.held.Add(name);
			Input.down.Add(name);
		}
		public static void release (string name) { Input.held.Remove(name); }
		public static void look (float dx, float dy) {
			Input.mouseX = dx;
			Input.mouseY = dy;
			frame();
		}

		// Clicks the first button whose caption starts with the text, when one was on screen, and
		// runs a frame more so that the screen shows the outcome.
		public static bool click (string text) {
			if (!drawn.Any(d => d.StartsWith("button " + text))) return false;
			GUI.click = text;
			frame();
			frame();
			return true;
		}
		public static bool slide (int n, float value) {
			if (!drawn.Any(d => d.StartsWith("slider " + n + " "))) return false;
			GUI.slide = n;
			GUI.slideValue = value;
			frame();
			frame();
			return true;
		}

		internal static void loadLevel (string name) {
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent is null && !g.kept) destroyNow(g);
			foreach (Object o in doomed.Keys.ToArray())
				if (o.gone) doomed.Remove(o);
			scenes[name]();
		}

		internal static MethodInfo method (System.Type t, string name) {
			if (!methods.TryGetValue((t, name), out MethodInfo m))
				methods[(t, name)] = m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m;
		}

		internal static GameObject clone (GameObject original, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
			GameObject g = copyTree(original, null, clones);
			g.name = original.name + "(Clone)";
			g.transform.localPosition = position;
			g.transform.localRotation = rotation;
			foreach (Component c in clones.Values.OfType<Component>()) c.remap(clones);
			foreach (MonoBehaviour b in clones.Values.OfType<MonoBehaviour>()) b.call("Awake");
			return g;
		}

		static GameObject copyTree (GameObject original, Transform parent, Dictionary<Object, Object> clones) {
			GameObject g = new GameObject(original.name) { tag = original.tag, layer = original.layer };
			clones[original] = g;
			clones[original.transform] = g.transform;
			g.transform.parentTransform = parent;
			parent?.children.Add(g.transform);
			g.transform.localPosition = original.transform.localPosition;
			g.transform.localRotation = original.transform.localRotation;
			foreach (Component c in original.components)
				if (!(c is Transform)) {
					Component copy = c.copyTo(g);
					g.components.Add(copy);
					clones[c] = copy;
				}
			foreach (Transform child in original.transform.children)
				copyTree(child.gameObject, g.transform, clones);
			return g;
		}

		// The earliest time asked for wins.
		internal static void destroyLater (Object obj, float delay) {
			if (obj == null) return;
			float at = Time.time + delay;
			if (!doomed.TryGetValue(obj, out float before) || at < before) doomed[obj] = at;
		}

		static void destroyNow (Object obj) {
			doomed.Remove(obj);
			if (obj.destroyed) return;
			if (obj is GameObject g) {
				foreach (Transform child in g.transform.children.ToArray()) destroyNow(child.gameObject);
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>()) b.call("OnDestroy");
				g.transform.parentTransform?.children.Remove(g.transform);
				objects.Remove(g);
			} else if (obj is Component c) {
				if (c is MonoBehaviour b) b.call("OnDestroy");
				c.gameObject.components.Remove(c);
			}
			obj.destroyed = true;
		}
	}

	public static class Time {
		/// <summary>
		/// Each frame advances by a fixed frameTime times timeScale. Unity instead measures how
		/// long the last frame took.
		/// </summary>
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Screen {
		/// <summary>
		/// The size is fixed at 800 by 600, where Unity reports the real size of the window.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 600; } }
		public static bool lockCursor;
	}

	public enum KeyCode { Escape, R, LeftShift, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6 }

	// Keys and buttons by name, as the host sets them; W, A, S and D make the movement axes.
	public static class Input {
		internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
		internal static float mouseX, mouseY;

		public static bool GetKey (KeyCode key) { return GetButton(key.ToString()); }
		public static bool GetKeyDown (KeyCode key) { return GetButtonDown(key.ToString()); }
		public static bool GetButton (string buttonName) { return held.Contains(buttonName) || down.Contains(buttonName); }
		public static bool GetButtonDown (string buttonName) { return down.Contains(buttonName); }

		/// <summary>
		/// Keyboard axes jump straight to -1, 0 or 1. Unity's GetAxis eases toward these values by
		/// the Input Manager's settings.
		/// </summary>
		public static float GetAxis (string axisName) {
			switch (axisName) {
			case "Mouse X": return mouseX;
			case "Mouse Y": return mouseY;
			case "Horizontal": return (GetButton("D") ? 1 : 0) - (GetButton("A") ? 1 : 0);
			case "Vertical": return (GetButton("W") ? 1 : 0) - (GetButton("S") ? 1 : 0);
			}
			// An unknown axis name gives 0 here. Unity throws for an axis that is not set up.
			return 0;
		}
	}

	// The web page around the player: its calls are written as lines of output.
	public static class Application {
		public static void LoadLevel (string name) { Engine.loadLevel(name); }
		/// <summary>
		/// These calls are only written out as lines. Unity's web player runs them in the page's
		/// JavaScript.
		/// </summary>
		public static void ExternalEval (string script) { Engine.output.WriteLine("page eval: " + script); }
		public static void ExternalCall (string functionName, params object[] args) {
			Engine.output.WriteLine("page call: " + functionName + "(" + string.Join(", ", args) + ")");
		}
	}

	// Kept in a plain text file, a "key=value" line a key.
	public static class PlayerPrefs {
		static string path;
		static Dictionary<string, string> values = new Dictionary<string, string>();

		internal static void open (string file) {
			path = file;
			values = File.Exists(file)
				? File.ReadAllLines(file).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
				: new Dictionary<string, string>();
		}

		public static void SetInt (string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat (string key, float value) { values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
		public static bool HasKey (string key) { return values.ContainsKey(key); }

		public static int GetInt (string key) {
			return values.TryGetValue(key, out string s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0;
		}
		public static float GetFloat (string key) {
			return values.TryGetValue(key, out string s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0f;
		}

		public static void Save () {
			if (path != null) File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug {
		public static void Log (object message) { Engine.output.WriteLine(message); }
		/// <summary>
		/// This does nothing in this stub. Unity draws the ray in the Scene view for the given
		/// duration.
		/// </summary>
		public static void DrawRay (Vector3 start, Vector3 dir, Color color, float duration) {}
	}
}
