// Stand-in for Unity's engine (not Unity): the services and components that the game calls, in the plainest form.
// Audio plays nothing; GUI calls are recorded for the example to show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class Time {
		public static float timeScale = 1, deltaTime, fixedDeltaTime = 0.02f, maximumDeltaTime = 1 / 3f;
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1280 by 720 in this stub, whereas Unity reports the actual screen or window
		/// size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Debug {
		public static void Log (object message) { Engine.log.Add (message.ToString ()); }
	}

	public static class Application {
		public static int loadedLevel { get { return Engine.level; } }
		public static string loadedLevelName { get { return Engine.scenes[Engine.level].Key; } }
		public static void LoadLevel (int index) {
			if (index < 0 || index >= Engine.scenes.Count)
				Debug.Log ("Error: level " + index + " is not in the build list");
			else
				Engine.pending = index;
		}
		public static void LoadLevel (string name) {
			LoadLevel (Engine.scenes.FindIndex (s => s.Key == name));
		}
		public static void Quit () {
			Debug.Log ("Application.Quit");
			Engine.quit = true;
		}
		public static void OpenURL (string url) { Debug.Log ("Application.OpenURL " + url); }
	}

	public static class Resources {
		/// <summary>
		/// Only a Texture2D is ever returned here, and only when a matching .png file exists beside
		/// the program; Unity loads assets of any type from its Resources folders.
		/// </summary>
		public static Object Load (string path, Type type) {
			bool found = File.Exists (Path.Combine (AppContext.BaseDirectory, "Resources", path + ".png"));
			return found && type == typeof (Texture2D) ? new Texture2D { name = path } : null;
		}
	}

	// Settings kept in a small text file in the working folder: one "key<TAB>s|i<TAB>value" a line.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, object> prefs;

		static Dictionary<string, object> Prefs () {
			if (prefs == null) {
				prefs = new Dictionary<string, object> ();
				if (File.Exists (file))
					foreach (var f in File.ReadAllLines (file).Select (l => l.Split ('\t')).Where (f => f.Length == 3))
						prefs[f[0]] = f[1] == "i" ? (object)int.Parse (f[2]) : f[2];
			}
			return prefs;
		}
		/// <summary>
		/// Rewrites the whole file on every set, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save or the application quits.
		/// </summary>
		static void Set (string key, object value) {
			Prefs ()[key] = value;
			File.WriteAllLines (file, prefs.Select (p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));
		}
		public static string GetString (string key) { object v; return Prefs ().TryGetValue (key, out v) && v is string ? (string)v : ""; }
		public static void SetString (string key, string value) { Set (key, value); }
		public static int GetInt (string key) { return GetInt (key, 0); }
		public static int GetInt (string key, int defaultValue) { object v; return Prefs ().TryGetValue (key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt (string key, int value) { Set (key, value); }
		public static void DeleteAll () {
			prefs = new Dictionary<string, object> ();
			File.Delete (file);
		}
	}

	public enum KeyCode { Escape, C, PageUp, PageDown, UpArrow, DownArrow, LeftArrow, RightArrow }
	public enum TouchPhase { Began, Ended }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		public static bool GetKeyDown (KeyCode key) { return Engine.down.Contains (key); }
		public static bool GetKey (KeyCode key) { return Engine.held.Contains (key); }
		public static bool anyKeyDown { get { return Engine.down.Count > 0 || Engine.touches.Any (t => t.phase == TouchPhase.Began); } }
		public static Touch[] touches { get { return Engine.touches.ToArray (); } }
		public static int touchCount { get { return Engine.touches.Count; } }
	}

	public class Texture2D : Object {
	}

	public class GUIStyleState {
		public Texture2D background;
	}

	public class GUIStyle {
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState (), hover = new GUIStyleState ();
	}

	public static class GUI {
		public static Color color = Color.white;
		internal static bool taken;

		static void Record (string kind, Rect rect, string text) {
			Engine.gui.Add (new Engine.Call { kind = kind, rect = rect, text = text, alpha = color.a });
		}
		// true for the first button drawn under this frame's click
		public static bool Button (Rect rect, string text, GUIStyle style) {
			Record ("button", rect, text);
			if (taken || Engine.click == null || !rect.Contains (Engine.click.Value))
				return false;
			taken = true;
			return true;
		}
		public static void Label (Rect rect, string text, GUIStyle style) { Record ("label", rect, text); }
		public static void DrawTexture (Rect rect, Texture2D image) { Record ("texture", rect, image ? image.name : "(none)"); }
	}

	public class AudioClip : Object {
	}

	public static class AudioListener {
		public static float volume = 1;
		public static bool pause;
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
		/// <summary>
		/// Both do nothing in this stub; in Unity they play the given clip.
		/// </summary>
		public void PlayOneShot (AudioClip clip) { }
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { }
	}

	public class Material {
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		/// <summary>
		/// Any property name but _MainTex is ignored here, unlike Unity, which sets the offset of
		/// whichever texture property is named.
		/// </summary>
		public void SetTextureOffset (string propertyName, Vector2 offset) {
			if (propertyName == "_MainTex")
				mainTextureOffset = offset;
		}
	}

	public class Renderer : Behaviour {
		public Material material = new Material ();
	}

	public class MeshRenderer : Renderer {
	}

	public class Rigidbody : Component {
		public Vector3 velocity { get; set; }
		public bool isKinematic;
	}

	public class ParticleEmitter : Component {
		public bool emit = true;
	}

	public class Camera : Behaviour {
	}

	public class Collider : Behaviour {
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public class CapsuleCollider : Collider {
	}

	public class AnimationClip : Object {
		public float length;
	}

	public class AnimationState {
		internal Animation owner;
		public float normalizedTime { get { return owner.time / owner.clip.length; } }
	}

	// Plays its one clip once, from 0, whenever its object becomes active; at the end it stops at 0.
	public class Animation : Behaviour {
		public AnimationClip clip;
		internal float time;
		internal bool playing;
		public AnimationState this[string name] { get { return name == clip.name ? new AnimationState { owner = this } : null; } }
		public void Play () {
			time = 0;
			playing = clip != null;
		}
		public void Stop () {
			time = 0;
			playing = false;
		}
		internal void Advance (float dt) {
			if (!playing || !enabled)
				return;
			time += dt;
			if (time >= clip.length)
				Stop ();
		}
	}

	public struct RaycastHit {
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Transform transform { get; set; }
		public Collider collider { get; set; }
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}
}
