/*
 * Runs the game's scenes from the console. Main prints what Start returns, then hands each typed
 * line to Run until a command sets Engine.quit or input ends. Start fills Engine.scenes with the
 * scene builders on its first call, then loads one scene by index. Run turns a command into Engine
 * input state (down and held keys, a click point, touches) and steps frames. Both return the text
 * Screen builds from the last GUI pass, the active Text components and the log lines not yet
 * printed. The builders create each scene's objects and wire their fields; Shoot needs the sniper
 * scene's FPSCamera and tagged parts.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the game's scripts: fills the build list, makes each scene's objects
/// in code (the scene files are not here), runs frames for typed commands and prints the screen.
/// </summary>
public static class Game {

	/// <summary>
	/// Index of the first Engine.log entry not yet printed. Screen moves it to the end, so each log
	/// line is shown once, even across scene loads, because Load leaves the log alone.
	/// </summary>
	static int logShown;
	/// <summary>
	/// Set only by Sniper, and handed by Shoot to each bullet as its blood effect.
	/// </summary>
	static GameObject blood;

	public static void Main (string[] args) {
		// With no argument, Start gets null and loads index 0, the tap screen.
		Console.Write (Start (args.Length > 0 ? args[0] : null));
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			Console.Write (Run (line));
	}

	// Loads the first scene in the build list, or the one named, and runs one frame.
	public static string Start (string scene) {
		if (Engine.scenes.Count == 0) {
			// Engine.scenes is empty only before the first call, so the list is built once and
			// later Start calls reuse it.
			Add ("TapScreen", TapScreen);
			Add ("HeliMainMenu", Menu);
			// level N at 2N, as the menu computes it; slot 2N+1 holds level N+1 for NEXT
			Add ("HeliScene_1", Level);
			// Levels 2 to 10 go in twice. That gives TapScreen at 0, HeliMainMenu at 1,
			// HeliScene_1 at 2, HeliScene_n at 2n-1 and 2n (HeliScene_2 at 3 and 4, up to
			// HeliScene_10 at 19 and 20) and SniperScene at 21.
			for (int n = 2; n <= 10; n++) {
				Add ("HeliScene_" + n, Level);
				Add ("HeliScene_" + n, Level);
			}
			Add ("SniperScene", Sniper);
		}
		// FindIndex gives the first match, so a level named here loads its lower slot 2n-1; a name
		// no scene has gives -1.
		int index = scene == null ? 0 : Engine.scenes.FindIndex (s => s.Key == scene);
		if (index < 0)
			return "no scene " + scene + "\n";
		Engine.Load (index);
		Engine.Frame ();
		return Screen ();
	}

	public static string Run (string line) {
		// Words are split on single spaces. A command whose number is missing or not numeric
		// throws from the array index or from Parse.
		string[] word = line.Trim ().Split (' ');
		// rest is all the text after the first word, so "click Play Again" looks for the button
		// text "Play Again".
		string rest = line.Trim ().Substring (word[0].Length).Trim ();
		switch (word[0]) {
		case "frames":
			Frames (int.Parse (word[1]));
			break;
		case "key":
		case "hold":
			var key = (KeyCode)Enum.Parse (typeof (KeyCode), word[1]);
			// down lasts one frame, since Frame clears it after the GUI pass. held stays for every
			// frame stepped and is removed afterwards.
			Engine.down.Add (key);
			Engine.held.Add (key);
			Frames (word[0] == "key" ? 1 : int.Parse (word[2]));
			Engine.held.Remove (key);
			break;
		case "click":
			// Takes the last matching button from the latest GUI pass, so when texts repeat, the
			// one drawn last wins.
			var button = Engine.gui.LastOrDefault (c => c.kind == "button" && c.text == rest);
			if (button == null)
				return "no button " + rest + "\n";
			// Clicks the centre of the rect: (100, 50, 200, 40) gives (200, 70).
			Engine.click = new Vector2 (button.rect.x + button.rect.width / 2, button.rect.y + button.rect.height / 2);
			Frames (1);
			break;
		case "tap":
			// typed from the top-left as printed; Unity's touch y counts from the bottom
			Engine.touches.Add (new Touch { position = new Vector2 (float.Parse (word[1]), UnityEngine.Screen.height - float.Parse (word[2])), phase = TouchPhase.Began });
			// The first frame sees the touch as Began. Frame then turns it into Ended for the
			// second frame and drops it after that.
			Frames (2);
			break;
		case "look":
			return Look (rest);
		case "shoot":
			Shoot (word[1] == "head" ? "Head" : "Body");
			break;
		case "quit":
			Engine.quit = true;
			return "";
		default:
			return "commands: frames N, key NAME, hold NAME N, click TEXT, tap X Y, look NAME, shoot head|body, quit\n";
		}
		return Screen ();
	}

	static void Frames (int n) {
		for (int i = 0; i < n && !Engine.quit; i++)
			Engine.Frame ();
	}

	static void Add (string name, Action build) {
		Engine.scenes.Add (new System.Collections.Generic.KeyValuePair<string, Action> (name, build));
	}

	public static string Screen () {
		var s = new StringBuilder ();
		s.AppendFormat ("== {0} ({1})  timeScale {2:0.###}  volume {3}{4}\n", Application.loadedLevelName, Application.loadedLevel,
			Time.timeScale, AudioListener.volume, AudioListener.pause ? " (paused)" : "");
		foreach (var c in Engine.gui)
			s.AppendFormat ("  {0,-7} {1,-24} at {2}{3}\n", c.kind, "\"" + c.text + "\"", c.rect, c.alpha < 1 ? string.Format (" alpha {0:0.00}", c.alpha) : "");
		foreach (var o in Engine.objects.Where (o => o.activeInHierarchy))
			foreach (var t in o.GetComponents<Text> ())
				s.AppendLine ("  text    \"" + t.text + "\"");
		// a line repeated frame after frame is shown once, with its count
		for (int i = logShown; i < Engine.log.Count; i++) {
			// Only adjacent repeats merge: the log a, a, a, b prints "a (x3)" and then "b".
			int n = 1;
			while (i + 1 < Engine.log.Count && Engine.log[i + 1] == Engine.log[i]) {
				i++;
				n++;
			}
			s.AppendLine ("  log     " + Engine.log[i] + (n > 1 ? " (x" + n + ")" : ""));
		}
		logShown = Engine.log.Count;
		return s.ToString ();
	}

	static string Look (string name) {
		// Unlike GameObject.Find, this also matches inactive objects, so hidden ones can be
		// inspected.
		var o = Engine.objects.FirstOrDefault (g => g.name == name);
		if (o == null)
			return "no object " + name + "\n";
		var s = new StringBuilder ();
		s.AppendFormat ("{0}: active {1}, position {2}, euler {3}\n", name, o.activeInHierarchy, o.transform.position, o.transform.localEulerAngles);
		foreach (var c in o.GetComponents<Component> ().Where (c => !(c is Transform))) {
			s.Append ("  " + c.GetType ().Name);
			if (c is Behaviour)
				s.Append (" enabled " + ((Behaviour)c).enabled);
			if (c is Renderer)
				s.AppendFormat (", alpha {0:0.00}, offset {1}", ((Renderer)c).material.color.a, ((Renderer)c).material.mainTextureOffset);
			if (c is Rigidbody)
				s.AppendFormat (", velocity {0}, kinematic {1}", ((Rigidbody)c).velocity, ((Rigidbody)c).isKinematic);
			if (c is ParticleEmitter)
				s.Append (", emit " + ((ParticleEmitter)c).emit);
			if (c is AudioSource)
				s.Append (", playing " + ((AudioSource)c).isPlaying);
			if (c is HeliController)
				s.Append (", start " + ((HeliController)c).start);
			s.AppendLine ();
		}
		return s.ToString ();
	}

	/// <summary>
	/// The parent is set before the position, so x, y and z are world coordinates. Water at (0, 0,
	/// 60) under Fire at (0, 0, 60) ends with local position zero.
	/// </summary>
	static GameObject Obj (string name, float x, float y, float z, GameObject parent = null) {
		var o = new GameObject (name);
		if (parent != null)
			o.transform.parent = parent.transform;
		o.transform.position = new Vector3 (x, y, z);
		return o;
	}

	static void TapScreen () {
		var tap = Obj ("TapToContinue", 0, 0, 0);
		tap.AddComponent<TapToContinue> ();
		tap.AddComponent<AudioSource> ();
		Obj ("GAv3", 0, 0, 0).AddComponent<GoogleAnalyticsV3> ();
	}

	static void Menu () {
		var menu = Obj ("Menu", 0, 0, 0);
		menu.AddComponent<HeliMainMenuScript> ();
		menu.AddComponent<AudioSource> ();
		Music ();
	}

	static void Music () {
		var music = Obj ("Music", 0, 0, 0);
		music.AddComponent<AudioSource> ();
		music.AddComponent<soundController> ();
	}

	// The hospital (pad 2) at the origin, the fire 60 ahead and pad 1 20 beyond it.
	static void Level () {
		var heli = Obj ("Gunship", 0, 0, 0);
		var plane = Obj ("PauseObject", 0, 0, 0);
		var text = Obj ("ObjectiveText", 0, 0, 0);
		var fire = Obj ("Fire", 0, 0, 60);
		var map = Obj ("Map", 0, 0, 0);

		// The tag is set while building, before any Awake is sent. So when Load wakes the scene,
		// MapIndicator's Awake and FireScript's Start can find the helicopter through
		// FindGameObjectWithTag("Player").
		heli.tag = "Player";
		heli.AddComponent<HeliController> ();
		var damage = heli.AddComponent<DamageManager> ();
		heli.AddComponent<Rigidbody> ();
		heli.AddComponent<CapsuleCollider> ().radius = 1;
		heli.AddComponent<AudioSource> ();
		heli.AddComponent<velocityMinimizer> ();

		// Load plays every active Animation after the Awake pass, so this 4-second clip starts
		// with the level.
		Obj ("HeliForAnimation", 0, 0, 0).AddComponent<Animation> ().clip = new AnimationClip { name = "Rescue", length = 4 };
		var cam = Obj ("Main Camera", 0, 0, 0);
		cam.AddComponent<Camera> ();
		cam.AddComponent<SmoothFollowBB> ();

		var pause = plane.AddComponent<Pause> ();
		plane.AddComponent<LevelTimer> ();
		var help = plane.AddComponent<Help> ();
		damage.plane = pause;
		pause.PauseMenu = Obj ("PauseMenu", 0, 0, 0);
		// Inactive from the start, so its scripts get no Awake until SetActive(true) reaches
		// Engine.Activated.
		pause.PauseMenu.SetActive (false);
		pause.bgBars = Obj ("bgBars", 0, 0, 0);
		pause.patients = Obj ("Patients", 0, 0, 80);
		help.canvas = Obj ("HelpCanvas", 0, 0, 0);
		help.player = heli;
		help.plane = plane;
		text.AddComponent<Text> ();

		var mapScript = map.AddComponent<MapIndicator> ();
		// The objectives run fire, then pad 1, then pad 2, which is the order MapIndicator steps
		// through with incrementObjectives.
		var pad1 = Pad ("LandingPoint1", 80, pause, text, mapScript);
		var pad2 = Pad ("LandingPoint2", 0, pause, text, mapScript);
		mapScript.objectives = new Transform[] { fire.transform, pad1.transform, pad2.transform };

		fire.AddComponent<ParticleEmitter> ();
		fire.AddComponent<FireScript> ();
		var water = Obj ("Water", 0, 0, 60, fire);
		water.AddComponent<ParticleEmitter> ();
		water.AddComponent<Water2> ();

		Music ();
		Obj ("Car", 20, 0, 10).AddComponent<MeshRenderer> ().gameObject.AddComponent<RotateCar> ();
		Obj ("Glow", 0, 0, 0).AddComponent<MeshRenderer> ().gameObject.AddComponent<RotateGlow> ();
		Obj ("Marker", 0, 0, 60).AddComponent<MeshRenderer> ().gameObject.AddComponent<Test> ();
	}

	static GameObject Pad (string name, float z, Pause pause, GameObject text, MapIndicator map) {
		var pad = Obj (name, 0, 0, z);
		// With the helicopter's capsule radius of 1, the trigger pass sends OnTriggerStay while
		// the two centres are less than 5 + 1 = 6 apart.
		var trigger = pad.AddComponent<CapsuleCollider> ();
		trigger.isTrigger = true;
		trigger.radius = 5;
		pad.AddComponent<MeshRenderer> ();
		var point = pad.AddComponent<LandingPoint> ();
		point.plane = pause;
		point.objectiveText = text;
		// Three AudioSources share one pad; the audio property returns only the first, start.
		point.start = pad.AddComponent<AudioSource> ();
		point.fireoff = pad.AddComponent<AudioSource> ();
		point.hospital = pad.AddComponent<AudioSource> ();
		point.mapScript = map;
		return pad;
	}

	// The shooter at the origin, the animal 50 ahead; the animal needs a head shot.
	static void Sniper () {
		Obj ("FPSCamera", 0, 1.5f, 0).AddComponent<Camera> ();
		Obj ("GunView", 0, 1.5f, 0).AddComponent<Camera> ();
		var animal = Obj ("Animal", 0, 0, 50);
		animal.AddComponent<AnimalBehavior> ().headShot = true;
		// Setting tag through the collider sets it on the Head object, which Shoot finds by that
		// tag.
		Obj ("Head", 0, 1.8f, 51, animal).AddComponent<CapsuleCollider> ().tag = "Head";
		Obj ("Body", 0, 1, 50, animal).AddComponent<CapsuleCollider> ().tag = "Body";
		Obj ("GamePlay", 0, 0, 0).AddComponent<GamePlayScript> ();
		blood = Obj ("Blood", 0, 0, 0);
		blood.SetActive (false);
	}

	// Fires a bullet from the rifle at the part named, as the rifle's raycast would.
	static void Shoot (string part) {
		// Needs an active FPSCamera and an active object tagged with part. Otherwise Find returns
		// null and the following lines throw.
		Transform gun = GameObject.Find ("FPSCamera").transform;
		GameObject target = GameObject.FindGameObjectWithTag (part);
		// For the head: (0, 1.8, 51) - (0, 1.5, 0) = (0, 0.3, 51), about 51 units long.
		Vector3 aim = target.transform.position - gun.position;
		var bullet = Obj ("Bullet", gun.position.x, gun.position.y, gun.position.z);
		bullet.transform.rotation = Quaternion.LookRotation (aim);
		// At 100 units per second and 1/60 second per frame at time scale 1, the bullet covers
		// about 1.67 units per frame, so it needs some 31 frames to reach the head.
		bullet.AddComponent<Rigidbody> ().velocity = aim.normalized * 100;
		bullet.AddComponent<AudioSource> ();
		// Placed as a child of the bullet, 0.5 up and 2 back, so it moves with the bullet when
		// Physics moves it.
		var cam = Obj ("BulletCam", gun.position.x, gun.position.y + 0.5f, gun.position.z - 2, bullet);
		cam.AddComponent<Camera> ();
		var follow = bullet.AddComponent<SniperBulletACam> ();
		follow.myCam = cam;
		follow.bloodEffect = blood;
		// The hit is built by hand at the target's centre, with the distance from the gun.
		follow.SetTarget (new RaycastHit { point = target.transform.position, distance = aim.magnitude, transform = target.transform, collider = target.GetComponent<Collider> () });
	}
}
