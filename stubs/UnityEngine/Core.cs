// Stand-in for Unity's engine (not Unity): objects, components and the frame loop, in the plainest form.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }
		public static void Destroy (Object o) { Destroy (o, 0); }
		public static void Destroy (Object o, float t) { Engine.After (t, null, () => Engine.Kill (o)); }
		/// <summary>
		/// Makes an empty object named with "(Clone)" at the given pose and copies none of the
		/// original's components or children, unlike Unity, which clones the whole object.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var copy = new GameObject (original.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object {
		internal List<Component> comps = new List<Component> ();
		internal bool active = true;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			comps.Add (transform);
			Engine.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new() {
			var c = new T ();
			c.gameObject = this;
			// Unity serialises GUIStyle fields, so they are never null
			foreach (var f in typeof (T).GetFields ().Where (f => f.FieldType == typeof (GUIStyle)))
				f.SetValue (c, new GUIStyle ());
			comps.Add (c);
			if (!Engine.building && activeInHierarchy && c is MonoBehaviour)
				Engine.Awake ((MonoBehaviour)(object)c);
			return c;
		}
		public T GetComponent<T> () where T : Component { return comps.OfType<T> ().FirstOrDefault (); }
		public T[] GetComponents<T> () where T : Component { return comps.OfType<T> ().ToArray (); }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy)
				Engine.Activated (this);
		}

		public Camera camera { get { return GetComponent<Camera> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}
		public static GameObject FindGameObjectWithTag (string tag) {
			// Accepts any string, and a tag with no match gives null, unlike Unity, which throws
			// for a tag not defined in the project.
			return Engine.objects.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter> (); } }
		public Camera camera { get { return GetComponent<Camera> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		public void Invoke (string methodName, float time) { Engine.After (time, this, () => Engine.Send (this, methodName)); }
	}

	public class Transform : Component {
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;
		Transform parentT;

		public Vector3 position {
			get { return parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition; }
			set { localPosition = parentT == null ? value : parentT.rotation.inverse * (value - parentT.position); }
		}
		public Quaternion rotation {
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : parentT.rotation.inverse * value; }
		}
		// keeps the world position and rotation, as Unity does
		public Transform parent {
			get { return parentT; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentT = value;
				position = p;
				rotation = r;
			}
		}
		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler (value); }
		}
		public void LookAt (Transform target) { rotation = Quaternion.LookRotation (target.position - position); }
		public void Rotate (float x, float y, float z) { localRotation = localRotation * Quaternion.Euler (x, y, z); }
		public void Rotate (Vector3 eulers) { Rotate (eulers.x, eulers.y, eulers.z); }
		internal bool IsUnder (Transform t) { return this == t || (parentT != null && parentT.IsUnder (t)); }
	}

	/// <summary>
	/// The engine's loop: the build list, the scene's objects, one frame at a time, and what the
	/// example feeds in (keys, a click, taps) and reads out (GUI calls, log).
	/// </summary>
	public static class Engine {
		public class Call {
			public string kind, text;
			public Rect rect;
			public float alpha;
		}
		class Timer {
			public float at;
			public MonoBehaviour owner;
			public Action run;
		}

		public static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>> ();
		public static List<GameObject> objects = new List<GameObject> ();
		public static List<Call> gui = new List<Call> ();
		public static List<string> log = new List<string> ();
		public static HashSet<KeyCode> down = new HashSet<KeyCode> (), held = new HashSet<KeyCode> ();
		public static List<Touch> touches = new List<Touch> ();
		public static Vector2? click;
		public static bool quit;
		internal static int level = -1, pending = -1;
		internal static bool building;
		static float time;
		static List<Timer> timers = new List<Timer> ();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();

		public static void Load (int index) {
			foreach (var o in objects) {
				o.destroyed = true;
				o.comps.ForEach (c => c.destroyed = true);
			}
			objects.Clear ();
			timers.Clear ();
			gui.Clear ();
			level = index;
			building = true;
			scenes[index].Value ();
			building = false;
			Behaviours ().ForEach (Awake);
			All<Animation> ().ForEach (a => a.Play ());
		}

		public static void Frame () {
			// Each frame lasts timeScale/60 seconds, capped by maximumDeltaTime, where Unity
			// measures real frame time. A timeScale of 0 gives a deltaTime of 0.
			Time.deltaTime = Math.Min (Time.timeScale / 60, Time.maximumDeltaTime);
			time += Time.deltaTime;
			foreach (var b in Behaviours ())
				if (Live (b) && !b.started) {
					b.started = true;
					Send (b, "Start");
				}
			Each ("Update");
			if (Time.deltaTime > 0)
				Physics ();
			foreach (var t in timers.Where (t => t.at <= time).ToList ()) {
				timers.Remove (t);
				if (t.owner == null || t.owner)
					t.run ();
			}
			foreach (var a in All<Animation> ())
				a.Advance (Time.deltaTime);
			Each ("LateUpdate");
			// OnGUI runs for the click's event, then again to repaint; the repaint is what is recorded
			if (click != null) {
				GUIPass ();
				click = null;
			}
			GUIPass ();
			down.Clear ();
			touches = touches.Where (t => t.phase == TouchPhase.Began)
				.Select (t => new Touch { position = t.position, phase = TouchPhase.Ended }).ToList ();
			if (pending >= 0) {
				int i = pending;
				pending = -1;
				Load (i);
			}
		}

		static void GUIPass () {
			gui.Clear ();
			GUI.taken = false;
			foreach (var b in Behaviours ())
				if (Live (b)) {
					GUI.color = Color.white;
					Send (b, "OnGUI");
				}
		}

		static void Physics () {
			// Bodies move once per frame by their velocity alone, with no gravity, drag or
			// collisions, unlike Unity's fixed-step physics with gravity on by default.
			foreach (var r in All<Rigidbody> ())
				if (!r.isKinematic)
					r.transform.position = r.transform.position + r.velocity * Time.deltaTime;
			var colliders = All<Collider> ().Where (c => c.enabled).ToList ();
			// Every collider counts as a sphere of its radius around its centre. Only
			// OnTriggerStay is sent, and only to the trigger's own scripts, while Unity also sends
			// OnTriggerEnter and OnTriggerExit and informs the other object too.
			foreach (var t in colliders.Where (c => c.isTrigger))
				foreach (var o in colliders)
					if (o.gameObject != t.gameObject && Vector3.Distance (t.transform.position, o.transform.position) < t.radius + o.radius)
						foreach (var b in t.gameObject.GetComponents<MonoBehaviour> ())
							Send (b, "OnTriggerStay", o);
		}

		static List<MonoBehaviour> Behaviours () { return All<MonoBehaviour> (); }
		static List<T> All<T> () where T : Component {
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.comps.OfType<T> ()).ToList ();
		}
		static bool Live (MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }
		static void Each (string message) {
			foreach (var b in Behaviours ())
				if (Live (b))
					Send (b, message);
		}

		internal static void Send (MonoBehaviour b, string message, params object[] args) {
			string key = b.GetType ().FullName + "." + message;
			MethodInfo m;
			if (!methods.TryGetValue (key, out m))
				methods[key] = m = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke (b, m.GetParameters ().Length == args.Length ? args : null);
		}
		internal static void Awake (MonoBehaviour b) {
			if (!b.awoken) {
				b.awoken = true;
				Send (b, "Awake");
			}
		}
		internal static void Activated (GameObject g) {
			foreach (var o in objects.Where (o => o.activeInHierarchy && o.transform.IsUnder (g.transform)).ToList ()) {
				o.GetComponents<MonoBehaviour> ().ToList ().ForEach (Awake);
				o.GetComponents<Animation> ().ToList ().ForEach (a => a.Play ());
			}
		}
		internal static void After (float t, MonoBehaviour owner, Action run) {
			timers.Add (new Timer { at = time + t, owner = owner, run = run });
		}
		internal static void Kill (Object o) {
			var g = o as GameObject;
			if (g != null) {
				foreach (var d in objects.Where (d => d.transform.IsUnder (g.transform)).ToList ()) {
					d.destroyed = true;
					d.comps.ForEach (c => c.destroyed = true);
					objects.Remove (d);
				}
			} else if (o is Component) {
				o.destroyed = true;
				((Component)o).gameObject.comps.Remove ((Component)o);
			}
		}
	}
}
