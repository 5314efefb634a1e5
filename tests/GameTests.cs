/*
 * Drives the game only through Game.Start and scripted Game.Run commands (frames, key holds, taps,
 * clicks, keys, shots), then checks the returned screen text, the engine log, recorded GUI calls,
 * PlayerPrefs and scene objects. Every test shares Engine's static state and the prefs file in the
 * working folder, so parallel runs are turned off and the constructor resets that state first. The
 * first tests follow the screens in play order, and the later ones check the rules the scripts
 * rest on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// One test for each thing the game does, through the scripts as the example joins them,
// then the rules they rest on.
public class GameTests {

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every one; it wipes saved
	/// prefs and restores the time scale, frame cap, volume and quit flag that an earlier test may
	/// have changed (pausing leaves timeScale at 0).
	/// </summary>
	public GameTests () {
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		Time.maximumDeltaTime = 1 / 3f;
		AudioListener.volume = 1;
		Engine.quit = false;
	}

	/// <summary>
	/// Commands run in order, and only the screen from the last one is kept, so asserts see the
	/// state after the whole sequence.
	/// </summary>
	static string Run (params string[] commands) {
		string screen = "";
		foreach (var c in commands)
			screen = Game.Run (c);
		return screen;
	}

	/// <summary>
	/// First throws if no scene object has this name, so a misspelt name fails the test at once.
	/// </summary>
	static T Find<T> (string name) where T : Component {
		return Engine.objects.First (o => o.name == name).GetComponent<T> ();
	}

	/// <summary>
	/// The alpha is GUI.color's alpha at the moment the first call with this text was recorded.
	/// </summary>
	static float Alpha (string text) {
		return Engine.gui.First (c => c.text == text).alpha;
	}

	// Lifts off to a hover 4 up, puts out the fire, lands on pad 1, waits for the hand-back and lands on pad 2.
	static string Mission () {
		// These are the same legs and frame counts that MissionRunsFromFireToSecondPadWithHelpOn
		// checks step by step.
		Run ("hold PageUp 60", "hold PageDown 60", "hold UpArrow 240", "frames 240");
		Run ("hold UpArrow 80", "hold PageDown 30", "frames 200", "frames 700");
		Run ("hold PageUp 60", "hold PageDown 60", "hold RightArrow 180");
		return Run ("hold UpArrow 320", "hold PageDown 30", "frames 350");
	}

	[Fact]
	public void TapScreenPulsesAppliesSoundLogsAndOpensMenu () {
		PlayerPrefs.SetString ("Sound", "FALSE");
		// Sound saved as FALSE already mutes the listener on the first screen.
		Assert.Contains ("Analytics: screen TapScreen", Game.Start (null));
		Assert.Equal (0, AudioListener.volume);
		// The prompt's alpha 30 frames later is lower, so the label fades over time.
		float before = Alpha ("TAP TO CONTINUE");
		Run ("frames 30");
		Assert.True (Alpha ("TAP TO CONTINUE") < before);
		// The extra frame is needed because Application.LoadLevel only sets Engine.pending, and
		// the load takes effect later.
		Run ("tap 100 100", "frames 1");
		Assert.Equal ("HeliMainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void MenuSettingsAreRememberedAndButtonsWork () {
		Game.Start ("HeliMainMenu");
		Run ("click 2", "click ON");
		Assert.Equal (0, AudioListener.volume);
		// the next run reads them back
		string screen = Game.Start ("HeliMainMenu");
		Assert.Contains ("\"0\"", screen);
		Assert.Contains ("\"OFF\"", screen);
		// Clicking 0 and OFF sets both settings back, seen as Sound TRUE and NoHelp 0.
		Run ("click 0", "click OFF", "click MORE APPS");
		Assert.Equal ("TRUE", PlayerPrefs.GetString ("Sound"));
		Assert.Equal (0, PlayerPrefs.GetInt ("NoHelp"));
		Assert.Contains (Engine.log, l => l.StartsWith ("Application.OpenURL https://play.google.com"));
		Run ("key Escape");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void LevelSelectShowsLocksAndStartsAnUnlockedLevel () {
		// With levels 1 and 3 unlocked, 3 shows as a button and 2 does not, while 8 "n" labels
		// mark the locked levels.
		PlayerPrefs.SetString ("UnlockedLevel3", "TRUE");
		Game.Start ("HeliMainMenu");
		string grid = Run ("click PLAY");
		Assert.Contains ("button  \"3\"", grid);
		Assert.Equal (8, Engine.gui.Count (c => c.kind == "label" && c.text == "n"));
		Assert.DoesNotContain ("button  \"2\"", grid);
		// Selecting a level shows START, and going back and reopening the grid clears that
		// selection.
		Assert.Contains ("START", Run ("click 1"));
		Assert.DoesNotContain ("START", Run ("click BACK", "click PLAY"));
		Run ("click 3", "click START");
		// HeliScene_3 sits at build index 6.
		Assert.Equal (6, Application.loadedLevel);
		Assert.Equal ("HeliScene_3", Application.loadedLevelName);
	}

	[Fact]
	public void HelpOverlayFreezesTheLevelUntilClosedAndCanBeTurnedOff () {
		Game.Start ("HeliScene_1");
		// The help overlay freezes the level both by timeScale 0 and by disabling the helicopter's
		// controller; Close undoes both and starts the fire.
		Assert.Equal (0, Time.timeScale);
		Assert.False (Find<HeliController> ("Gunship").enabled);
		Run ("click Close");
		Assert.Equal (1, Time.timeScale);
		Assert.True (Find<HeliController> ("Gunship").enabled);
		Assert.True (FireScript.started);

		Game.Start ("HeliScene_1");
		// NoHelp is saved as 1, so the next start skips the overlay and runs at full speed.
		Run ("click Do Not Show Again");
		Assert.Equal (1, PlayerPrefs.GetInt ("NoHelp"));
		Assert.DoesNotContain ("Close", Game.Start ("HeliScene_1"));
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void PausePanelButtonsEachDoTheirJob () {
		// NoHelp is set first so the level starts without the help overlay and unpaused.
		PlayerPrefs.SetInt ("NoHelp", 1);
		Game.Start ("HeliScene_2");
		Assert.Contains ("GAME PAUSED", Run ("key Escape"));
		Assert.Equal (0, Time.timeScale);
		Assert.DoesNotContain ("GAME PAUSED", Run ("click RESUME"));
		Assert.Equal (1, Time.timeScale);
		// the pause button, tapped
		Assert.Contains ("RESTART", Run ("tap 120 80"));
		// After one frame the reload has happened, and Pause.paused is false again in the
		// restarted level.
		Run ("click RESTART", "frames 1");
		Assert.False (Pause.paused);
		Assert.Equal ("HeliScene_2", Application.loadedLevelName);
		Run ("key Escape", "click MENU");
		Assert.Equal ("HeliMainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void MissionRunsFromFireToSecondPadWithHelpOn () {
		Game.Start ("HeliScene_1");
		Run ("click Close", "frames 360");
		// The objective appears after the opening frames, and on the next frame the distance to
		// the fire.
		Assert.Contains ("Fly the Helicopter to the Fire", Run ("frames 1"));
		Assert.Contains ("Fire 60m", Run ("frames 1"));
		string screen = Run ("hold PageUp 60", "hold PageDown 60", "hold UpArrow 240", "frames 240");
		// Hovering over the fire brings fireHealth to 0 and stops its particles.
		Assert.Equal (0, FireScript.fireHealth);
		Assert.False (Find<ParticleEmitter> ("Fire").emit);
		Assert.Contains ("Good work!", screen);
		Assert.Contains ("LandingPoint1", screen);
		Run ("hold UpArrow 80", "hold PageDown 30", "frames 200");
		Assert.True (LandingPoint.reachedFirstLP);
		// 200 frames after landing on pad 1 the flyable helicopter is swapped for the animated
		// one; 500 frames later it is back with the new goal and the distance to pad 2.
		Run ("frames 200");
		Assert.False (Find<HeliController> ("Gunship").gameObject.activeInHierarchy);
		Assert.True (Find<Animation> ("HeliForAnimation").gameObject.activeInHierarchy);
		screen = Run ("frames 500");
		Assert.True (Find<HeliController> ("Gunship").gameObject.activeInHierarchy);
		Assert.Contains ("Get Back To the Hospital", screen);
		Assert.Contains ("LandingPoint2 80m", screen);
		Run ("hold PageUp 60", "hold PageDown 60", "hold RightArrow 180");
		screen = Run ("hold UpArrow 320", "hold PageDown 30", "frames 350");
		// Finishing level 1 saves UnlockedLevel2 as TRUE, and NEXT loads that scene.
		Assert.Contains ("MISSION COMPLETE", screen);
		Assert.Equal ("TRUE", PlayerPrefs.GetString ("UnlockedLevel2"));
		Run ("click NEXT", "frames 1");
		Assert.Equal ("HeliScene_2", Application.loadedLevelName);
	}

	[Fact]
	public void LastLevelEndsInGameCompleteWithoutNext () {
		PlayerPrefs.SetInt ("NoHelp", 1);
		Game.Start ("HeliScene_10");
		// On the last level the mission ends in GAME COMPLETE, with MENU but no NEXT.
		string screen = Mission ();
		Assert.Contains ("GAME COMPLETE", screen);
		Assert.DoesNotContain ("NEXT", screen);
		Assert.Contains ("MENU", screen);
	}

	[Fact]
	public void CrashLandingAndTimeOutEndTheGame () {
		PlayerPrefs.SetInt ("NoHelp", 1);
		Game.Start ("HeliScene_1");
		// After climbing, 120 frames of PageDown bring it down hard enough to crash; the engine
		// sound stops, and Escape does not remove the game over screen.
		string screen = Run ("hold PageUp 60", "hold PageDown 60", "hold PageDown 120");
		Assert.Contains ("GAME OVER", screen);
		Assert.Contains ("RESTART", screen);
		Assert.False (Find<AudioSource> ("Gunship").isPlaying);
		Assert.Contains ("GAME OVER", Run ("key Escape"));

		Game.Start ("HeliScene_1");
		// Left idle, the level survives 10750 frames but is over within 60 more, so the time limit
		// falls between them.
		Assert.DoesNotContain ("GAME OVER", Run ("frames 10750"));
		Assert.Contains ("GAME OVER", Run ("frames 60"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void ChaseCameraFollowsAndCyclesItsViews () {
		PlayerPrefs.SetInt ("NoHelp", 1);
		Game.Start ("HeliScene_1");
		// Each view gets 300 frames before its position is checked; C, a tap at (1150, 80), then C
		// again pass through three views and back to view 0.
		Transform cam = Find<Camera> ("Main Camera").transform;
		Run ("frames 300");
		// view 0: 15 behind and 1 up
		Assert.Equal (-15, cam.position.z, 1);
		Run ("key C", "frames 300");
		Assert.Equal (-10, cam.position.z, 1);
		Assert.Equal (4, cam.position.y, 1);
		Run ("tap 1150 80", "frames 300");
		Assert.Equal (10, cam.position.y, 1);
		Run ("key C", "frames 300");
		Assert.Equal (-15, cam.position.z, 1);
		// The CAMERA@ label shows while flying and is gone once Escape pauses.
		Assert.Contains ("CAMERA@", Run ("frames 1"));
		Assert.DoesNotContain ("CAMERA@", Run ("key Escape"));
	}

	[Fact]
	public void BulletCameraSlowsTimeAndJudgesTheHit () {
		Game.Start ("SniperScene");
		// While the bullet is in flight time runs below 0.1; once the shot is judged, timeScale is
		// back at 1.
		Run ("shoot head", "frames 1");
		Assert.True (Time.timeScale < 0.1f);
		string screen = Run ("frames 800");
		Assert.Contains ("Head Shot", screen);
		Assert.Contains ("LEVEL CLEAR", screen);
		Assert.Equal (1, Time.timeScale);

		Game.Start ("SniperScene");
		screen = Run ("shoot body", "frames 800");
		Assert.Contains ("Body Shot", screen);
		Assert.Contains ("GAME OVER", screen);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void ScenePiecesDoTheirWork () {
		PlayerPrefs.SetInt ("NoHelp", 1);
		PlayerPrefs.SetString ("Sound", "FALSE");
		Game.Start ("HeliScene_1");
		Assert.False (Find<AudioSource> ("Music").isPlaying);
		Run ("frames 60");
		// Rates are checked through their totals after 60 frames: the car's turn, the glow's
		// texture offset and the marker's fixed alpha.
		Assert.Equal (6.1f, Find<Transform> ("Car").localEulerAngles.y, 1);
		Assert.Equal (0.1f, Find<Renderer> ("Glow").material.mainTextureOffset.x, 2);
		Assert.Equal (0.3f, Find<Renderer> ("Marker").material.color.a);
		// Water stops emitting on the frame after the fire stops.
		Find<ParticleEmitter> ("Fire").emit = false;
		Run ("frames 1");
		Assert.False (Find<ParticleEmitter> ("Water").emit);
		var minimizer = Find<velocityMinimizer> ("Gunship");
		// One frame brings a speed of 5 down to 1.
		minimizer.rigidbody.velocity = new Vector3 (0, 0, 5);
		Run ("frames 1");
		Assert.Equal (1, minimizer.rigidbody.velocity.magnitude, 3);
		// Invoking off makes the rigidbody kinematic on the next frame, and it is free again
		// within 20 frames.
		minimizer.Invoke ("off", 0);
		Run ("frames 1");
		Assert.True (minimizer.rigidbody.isKinematic);
		Run ("frames 20");
		Assert.False (minimizer.rigidbody.isKinematic);

		PlayerPrefs.SetString ("Sound", "TRUE");
		Game.Start ("HeliMainMenu");
		Assert.True (Find<AudioSource> ("Music").isPlaying);
	}

	[Fact]
	public void FireBurnsUntilHoveredOverAndPadOneWaitsForIt () {
		PlayerPrefs.SetInt ("NoHelp", 1);
		Game.Start ("HeliScene_1");
		// hovering beside the fire, then landing on pad 1 while it burns
		Run ("hold PageUp 60", "hold PageDown 60", "hold RightArrow 90", "hold UpArrow 60");
		Assert.Equal (100, FireScript.fireHealth);
		Run ("hold LeftArrow 90", "hold UpArrow 320", "hold PageDown 30", "frames 150");
		// Sitting on pad 1 while the fire still burns neither counts as reaching it nor ends the
		// game.
		Assert.Equal (80, Find<HeliController> ("Gunship").transform.position.z, 0);
		Assert.False (LandingPoint.reachedFirstLP);
		Assert.False (Pause.Gameover);
	}
}
