// Stand-in for the Unity engine (not Unity itself): objects, components, behaviours, coroutines
// and transforms, with only the members that the game, its host and its tests call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// Keeps Unity's scene objects in memory. A GameObject registers with Engine.objects when it is
	/// built and lists its Transform first among its components. An object compares equal to null
	/// once it or its GameObject is destroyed. Messages such as Awake reach behaviours by
	/// reflection through call. Coroutines resume in a later frame once their wait is over. A
	/// clone's components come from copyTo and are then passed through remap.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : System.Attribute {
		/// <summary>
		/// The required type is ignored here, so adding a component adds nothing else, unlike
		/// Unity, which adds the required components too.
		/// </summary>
		public RequireComponent (System.Type type) {}
	}

	public class Object {
		public string name;
		internal bool destroyed;

		internal virtual bool gone { get { return destroyed; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator == (Object a, Object b) {
			bool aNull = a is null || a.gone, bNull = b is null || b.gone;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode () { return base.GetHashCode(); }
		/// <summary>
		/// Gives the bare name, unlike Unity, which appends the type in parentheses.
		/// </summary>
		public override string ToString () { return name; }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be cloned here, and passing a component throws an
			// InvalidCastException, unlike Unity, which clones the component's object and returns
			// the copied component.
			return Engine.clone((GameObject)original, position, rotation);
		}
		public static void Destroy (Object obj, float t = 0f) { Engine.destroyLater(obj, t); }
		public static void DontDestroyOnLoad (Object target) {
			GameObject g = target as GameObject ?? ((Component)target).gameObject;
			g.transform.root.gameObject.kept = true;
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		internal bool template, kept;
		internal readonly List<Component> components = new List<Component>();

		public GameObject () : this("New Game Object") {}
		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		// Prefabs (templates) and destroyed objects take no part in the scene.
		internal bool inScene { get { return !destroyed && !transform.root.gameObject.template; } }

		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			if (inScene && c is MonoBehaviour b) b.call("Awake");
			return c;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T GetComponentInChildren<T> () where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T> () where T : Component {
			return tree().SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		internal IEnumerable<GameObject> tree () {
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject g in child.gameObject.tree())
					yield return g;
		}

		// Reaches public and private methods of the object's behaviours, as Unity does.
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				received |= b.call(methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws.
			return Engine.live().Where(g => g.tag == tag).ToArray();
		}
		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
	}

	public class Component : Object {
		public GameObject gameObject;

		internal override bool gone { get { return destroyed || gameObject.destroyed; } }

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T> () where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T> () where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) {
			gameObject.SendMessage(methodName, value, options);
		}

		// The copy that Instantiate puts on a clone; each kind copies its own state.
		internal virtual Component copyTo (GameObject g) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = g;
			return c;
		}
		// Points references into the original hierarchy at the clone's counterparts.
		internal virtual void remap (Dictionary<Object, Object> clones) {}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		internal List<Routine> routines = new List<Routine>();

		internal bool running { get { return !gone && enabled && started; } }

		public void StartCoroutine (IEnumerator routine) {
			Routine r = new Routine(routine);
			if (r.step()) routines.Add(r);
		}

		public static void print (object message) { Debug.Log(message); }

		// Calls a message method of this behaviour; an exception is logged and play goes on.
		internal bool call (string method, params object[] args) {
			MethodInfo m = Engine.method(GetType(), method);
			if (m == null) return false;
			try {
				m.Invoke(this, m.GetParameters().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException.GetType().Name + " in " + GetType().Name + "." + method + ": " + e.InnerException.Message);
			}
			return true;
		}

		internal override Component copyTo (GameObject g) {
			MonoBehaviour b = (MonoBehaviour)base.copyTo(g);
			b.started = false;
			b.routines = new List<Routine>();
			return b;
		}

		internal override void remap (Dictionary<Object, Object> clones) {
			for (System.Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(this);
					if (v is Object o && clones.TryGetValue(o, out Object clone)) {
						f.SetValue(this, clone);
					} else if (v is System.Array a) {
						a = (System.Array)a.Clone();
						for (int i = 0; i < a.Length; i++)
							if (a.GetValue(i) is Object e && clones.TryGetValue(e, out clone)) a.SetValue(clone, i);
						f.SetValue(this, a);
					}
				}
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	// A running coroutine: it resumes in a later frame, once its wait is over in scaled time.
	internal class Routine {
		readonly IEnumerator body;
		int frame;
		float resumeAt;

		internal Routine (IEnumerator body) { this.body = body; }

		internal bool due { get { return Engine.frameCount > frame && Time.time >= resumeAt; } }

		internal bool step () {
			try {
				if (!body.MoveNext()) return false;
			} catch (System.Exception e) {
				Debug.Log(e.GetType().Name + " in a coroutine: " + e.Message);
				return false;
			}
			frame = Engine.frameCount;
			resumeAt = body.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
			return true;
		}
	}

	public class Transform : Component {
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		// Setting the parent keeps the world place, as in Unity.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Transform root { get { return parentTransform is null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) { return children[index]; }
		public void Translate (Vector3 translation) { position += rotation * translation; }
		public void Rotate (Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
		public void LookAt (Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
	}
}
