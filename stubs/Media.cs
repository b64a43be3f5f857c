// Stand-in for the Unity engine (not Unity itself): camera, animation, sound, drawing and the
// immediate-mode GUI, with only the members that the game, its host and its tests call. Nothing is
// rendered and no sound is made; what OnGUI draws is kept in Engine.drawn for the host to print.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine {

	public class Camera : Behaviour {
		public float fieldOfView = 60f;

		public static Camera mainCamera {
			get {
				GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}

		// Through a perspective view of Screen.width x Screen.height, from the camera's place.
		public Ray ScreenPointToRay (Vector3 position) {
			float h = (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float aspect = (float)Screen.width / Screen.height;
			Vector3 d = new Vector3((position.x / Screen.width * 2 - 1) * h * aspect, (position.y / Screen.height * 2 - 1) * h, 1);
			return new Ray(transform.position, transform.rotation * d);
		}
	}

	public class AnimationState {
		public float length;
		public float speed = 1f;
		internal string name;
		internal float time;
	}

	// Clips by name with a length; one plays at a time, in scaled time.
	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;
		string queued;

		public void AddClip (string name, float length) { states[name] = new AnimationState { name = name, length = length }; }
		public AnimationState this [string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : null; } }
		public bool isPlaying { get { return playing != null; } }
		public bool IsPlaying (string name) { return playing != null && playing.name == name; }

		public bool Play (string animation) {
			if (!states.TryGetValue(animation, out AnimationState s)) return false;
			Stop();
			s.time = 0;
			playing = s;
			return true;
		}

		public void Stop () {
			playing = null;
			queued = null;
		}

		public void PlayQueued (string animation) {
			if (playing == null) Play(animation);
			else queued = animation;
		}

		internal void advance (float dt) {
			if (playing == null) return;
			playing.time += dt * playing.speed;
			if (playing.time < playing.length) return;
			string next = queued;
			Stop();
			if (next != null) Play(next);
		}

		internal override Component copyTo (GameObject g) {
			Animation a = (Animation)base.copyTo(g);
			a.states = states.Values.ToDictionary(s => s.name, s => new AnimationState { name = s.name, length = s.length, speed = s.speed });
			a.playing = null;
			a.queued = null;
			return a;
		}
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;

		public void Play () {}
		public void Stop () {}
		public void PlayOneShot (AudioClip clip) {}
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	public class Material : Object {
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material[] materials = { new Material() };
		public Material material { get { return materials[0]; } }

		// Each clone gets its own materials.
		internal override Component copyTo (GameObject g) {
			Renderer r = (Renderer)base.copyTo(g);
			r.materials = materials.Select(m => new Material { name = m.name, color = m.color }).ToArray();
			return r;
		}
	}

	public class MeshRenderer : Renderer {}

	public class TextMesh : Component {
		public string text;
	}

	public class ParticleSystem : Component {
		public bool isPlaying;

		public void Stop () { isPlaying = false; }
		public void Clear () {}
		public void Emit (int count) {}
	}

	public class Texture : Object {}

	public class Texture2D : Texture {}

	public class GUITexture : Behaviour {
		public Color color = Color.white;
	}

	public class GUIStyle {
		public string name;
	}

	public static class GUI {
		public static Color color = Color.white;
		// Set by the host: the caption of the button to click, the slider to set and its value.
		internal static string click;
		internal static int slide, sliders;
		internal static float slideValue;

		static void draw (string element) {
			Engine.drawn.Add(color.a < 1f ? element + " (alpha " + color.a.ToString("0.00", CultureInfo.InvariantCulture) + ")" : element);
		}

		public static void Label (Rect position, string text) { draw("label " + text); }
		public static void Label (Rect position, string text, GUIStyle style) { draw("label " + text + " [" + style?.name + "]"); }
		public static void DrawTexture (Rect position, Texture image) { draw("texture " + image?.name + " at " + position); }

		// True in the frame the host clicks it.
		public static bool Button (Rect position, string text) {
			draw("button " + text);
			if (click == null || !text.StartsWith(click)) return false;
			click = null;
			return true;
		}

		public static float HorizontalSlider (Rect position, float value, float leftValue, float rightValue) {
			if (++sliders == slide) value = System.Math.Clamp(slideValue, leftValue, rightValue);
			draw(string.Format(CultureInfo.InvariantCulture, "slider {0} {1:0.00} ({2} to {3})", sliders, value, leftValue, rightValue));
			return value;
		}
	}
}
