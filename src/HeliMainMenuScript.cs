/*
 * Draws the title menu with Unity's immediate-mode GUI and loads the chosen level. OnGUI switches
 * between two pages on the play flag: the main page, with play, more apps, sound and help
 * controls, and the level grid. On the grid, picking an unlocked level stores a scene offset in
 * loadLevel and raises showStart so a START button appears. Sound and help choices are read from
 * PlayerPrefs in Start and written back on each toggle, so they persist across runs. The NoHelp
 * key is the same one the in-level help screen reads, and level locks are re-read from PlayerPrefs
 * on every GUI pass.
 */
using UnityEngine;

public class HeliMainMenuScript : MonoBehaviour {

	public Texture2D screenBG;
	public GUIStyle playButton;
	public GUIStyle levelButton,levelLocked;
	public GUIStyle soundStyle,helpONStyle,helpOFFStyle,helpText;
	public AudioClip clickFX, backFX;
	/// <summary>
	/// play selects the level-grid page, showStart reveals the START button once a level is picked,
	/// and sound and help mirror the saved preferences.
	/// </summary>
	private bool play,sound,showStart,help;
	/// <summary>
	/// Offset added to the current scene index when START is pressed; it starts at 1, which matches
	/// level one's offset.
	/// </summary>
	private int loadLevel;

	// Use this for initialization
	void Start () {
		play = false;
		showStart=false;
		loadLevel=1;
		// Font sizes scale with screen width using integer math, e.g. an 800-pixel-wide screen
		// gives 800*60/1000 = 48 for the play buttons; they are set only here, so a later
		// resolution change keeps the old sizes.
		playButton.fontSize = Screen.width * 60 / 1000;
		soundStyle.fontSize = Screen.width * 45 / 1000;
		helpONStyle.fontSize = Screen.width * 45 / 1000;
		helpOFFStyle.fontSize = Screen.width * 45 / 1000;
		helpText.fontSize = Screen.width * 35 / 1000;
		levelButton.fontSize = Screen.width * 75 / 1000;
		levelLocked.fontSize = Screen.width * 75 / 1000;

		//check if sound or music is off
		if (PlayerPrefs.GetString("Sound") == "FALSE") {
			sound=false;
			AudioListener.volume=0.0f;
		} else {
			sound=true;
			AudioListener.volume=1.0f;
		}

		//check if help is on or off
		if(PlayerPrefs.GetInt("NoHelp")==1){
			help=false;
		}
		else{
			help=true;
		}
	}

	void Update(){
		//nothing to do
	}

	void OnGUI(){
		// The background is drawn first on every GUI pass so all controls render on top of it.
		GUI.DrawTexture (new Rect (0 , 0, Screen.width, Screen.height), screenBG);
		if (!play){
			// Escape quits only from the main page; on the level page it does nothing.
			if (Input.GetKeyDown(KeyCode.Escape)){
				Application.Quit();
			}
			if(GUI.Button (new Rect (Screen.width * 0.075f , Screen.height * 0.35f , Screen.width * 0.4f, Screen.height * 0.1f), "PLAY", playButton)){
				play = true;
				audio.PlayOneShot(clickFX);
			}
			if (GUI.Button (new Rect (Screen.width * 0.075f , Screen.height * 0.55f , Screen.width * 0.4f, Screen.height * 0.1f), "MORE APPS", playButton)){
				//to the url
				audio.PlayOneShot(clickFX);
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
			}
			// Only one of the two sound buttons exists per pass, in the same spot, so a click
			// flips the state and the next pass draws the other one; the change is saved at once
			// and AudioListener.volume mutes or restores all audio.
			if(sound){ 
				if (GUI.Button (new Rect (Screen.width * 0.025f , Screen.height * 0.9f , Screen.width * 0.05f, Screen.width * 0.055f), "2",soundStyle)){
					audio.PlayOneShot(clickFX);
					AudioListener.volume=0.0f;
					sound=false;
					PlayerPrefs.SetString("Sound","FALSE");
				}
			}else if (GUI.Button (new Rect (Screen.width * 0.025f , Screen.height * 0.9f , Screen.width * 0.05f, Screen.width * 0.055f), "0",soundStyle)){
				sound=true;
				PlayerPrefs.SetString("Sound","TRUE");
				audio.PlayOneShot(clickFX);
				AudioListener.volume=1.0f;
			}

			GUI.Label (new Rect (Screen.width * 0.1f , Screen.height * 0.025f , Screen.width * 0.1f, Screen.width * 0.05f), "HELP",helpText);
			// Same toggle pattern as sound: the ON button saves NoHelp as 1 and the OFF button
			// saves 0.
			if(help){ 
				if (GUI.Button (new Rect (Screen.width * 0.025f , Screen.height * 0.025f , Screen.width * 0.065f, Screen.width * 0.05f), "ON",helpONStyle)){
					help=false;
					PlayerPrefs.SetInt("NoHelp",1);
					audio.PlayOneShot(clickFX);
				}
			}
			else if (GUI.Button (new Rect (Screen.width * 0.025f , Screen.height * 0.025f , Screen.width * 0.065f, Screen.width * 0.05f), "OFF",helpOFFStyle)){
				help=true;
				PlayerPrefs.SetInt("NoHelp",0);
				audio.PlayOneShot(clickFX);
			}
		}else if(play){
			// Level one is always available. Each level n stores offset 2n-1, so with the menu at
			// scene index 0, level 4 sets loadLevel to 7 and START loads scene 7.
			if (GUI.Button (new Rect (Screen.width * 0.2f , Screen.height * 0.3f , Screen.width * 0.1f, Screen.width * 0.1f), "1", levelButton)){
				audio.PlayOneShot(clickFX);
				loadLevel=1;
				showStart=true;
			}
			// Levels 2 to 10 all follow this pattern: a button only if UnlockedLevelN is exactly
			// TRUE, otherwise a non-clickable locked label in the same square. The grid is two
			// rows of five, with x running from 0.2 to 0.7 of the width in steps of 0.125.
			if(PlayerPrefs.GetString("UnlockedLevel2")=="TRUE")  {
				if (GUI.Button (new Rect (Screen.width * 0.325f , Screen.height * 0.3f , Screen.width * 0.1f, Screen.width * 0.1f), "2", levelButton)){
					audio.PlayOneShot(clickFX);
					loadLevel=3;
					showStart=true;
				}
			} else {
				GUI.Label(new Rect(Screen.width * 0.325f , Screen.height * 0.3f , Screen.width * 0.1f, Screen.width * 0.1f),"n",levelLocked);
			}
			if(PlayerPrefs.GetString("UnlockedLevel3")=="TRUE")  {
				if (GUI.Button (new Rect (Screen.width * 0.45f , Screen.height * 0.3f , Screen.width * 0.1f, Screen.width * 0.1f), "3", levelButton)){
					audio.PlayOneShot(clickFX);
					loadLevel=5;
					showStart=true;
				}
			} else {
				GUI.Label(new Rect(Screen.width * 0.45f , Screen.height * 0.3f , Screen.width * 0.1f, Screen.width * 0.1f),"n",levelLocked);
			}
			if(PlayerPrefs.GetString("UnlockedLevel4")=="TRUE")  {
				if (GUI.Button (new Rect (Screen.width * 0.575f , Screen.height * 0.3f , Screen.width * 0.1f, Screen.width * 0.1f), "4", levelButton)){
					audio.PlayOneShot(clickFX);
					loadLevel=7;
					showStart=true;
				}
			} else {
				GUI.Label(new Rect(Screen.width * 0.575f , Screen.height * 0.3f , Screen.width * 0.1f, Screen.width * 0.1f),"n",levelLocked);
			}
			if(PlayerPrefs.GetString("UnlockedLevel5")=="TRUE")  {
				if (GUI.Button (new Rect (Screen.width * 0.7f , Screen.height * 0.3f , Screen.width * 0.1f, Screen.width * 0.1f), "5", levelButton)){
					audio.PlayOneShot(clickFX);
					loadLevel=9;
					showStart=true;
				}
			} else {
				GUI.Label(new Rect(Screen.width * 0.7f , Screen.height * 0.3f , Screen.width * 0.1f, Screen.width * 0.1f),"n",levelLocked);
			}
			if(PlayerPrefs.GetString("UnlockedLevel6")=="TRUE")  {
				if (GUI.Button (new Rect (Screen.width * 0.2f , Screen.height * 0.5f , Screen.width * 0.1f, Screen.width * 0.1f), "6", levelButton)){
					audio.PlayOneShot(clickFX);
					loadLevel=11;
					showStart=true;
				}
			} else {
				GUI.Label(new Rect(Screen.width * 0.2f , Screen.height * 0.5f , Screen.width * 0.1f, Screen.width * 0.1f),"n",levelLocked);
			}
			if(PlayerPrefs.GetString("UnlockedLevel7")=="TRUE")  {
				if (GUI.Button (new Rect (Screen.width * 0.325f , Screen.height * 0.5f , Screen.width * 0.1f, Screen.width * 0.1f), "7", levelButton)){
					audio.PlayOneShot(clickFX);
					loadLevel=13;
					showStart=true;
				}
			} else {
				GUI.Label(new Rect(Screen.width * 0.325f , Screen.height * 0.5f , Screen.width * 0.1f, Screen.width * 0.1f),"n",levelLocked);
			}
			if(PlayerPrefs.GetString("UnlockedLevel8")=="TRUE")  {
				if (GUI.Button (new Rect (Screen.width * 0.45f , Screen.height * 0.5f , Screen.width * 0.1f, Screen.width * 0.1f), "8", levelButton)){
					audio.PlayOneShot(clickFX);
					loadLevel=15;
					showStart=true;
				}
			} else {
				GUI.Label(new Rect(Screen.width * 0.45f , Screen.height * 0.5f , Screen.width * 0.1f, Screen.width * 0.1f),"n",levelLocked);
			}
			if(PlayerPrefs.GetString("UnlockedLevel9")=="TRUE")  {
				if (GUI.Button (new Rect (Screen.width * 0.575f , Screen.height * 0.5f , Screen.width * 0.1f, Screen.width * 0.1f), "9", levelButton)){
					audio.PlayOneShot(clickFX);
					loadLevel=17;
					showStart=true;
				}
			} else {
				GUI.Label(new Rect(Screen.width * 0.575f , Screen.height * 0.5f , Screen.width * 0.1f, Screen.width * 0.1f),"n",levelLocked);
			}
			if(PlayerPrefs.GetString("UnlockedLevel10")=="TRUE")  {
				if (GUI.Button (new Rect (Screen.width * 0.7f , Screen.height * 0.5f , Screen.width * 0.1f, Screen.width * 0.1f), "10", levelButton)){
					audio.PlayOneShot(clickFX);
					loadLevel=19;
					showStart=true;
				}
			} else {
				GUI.Label(new Rect(Screen.width * 0.7f , Screen.height * 0.5f , Screen.width * 0.1f, Screen.width * 0.1f),"n",levelLocked);
			}

			// Returning to the main page also clears showStart, so the START button disappears
			// until a level is chosen again.
			if (GUI.Button (new Rect (-Screen.width * 0.05f , Screen.height * 0.7f , Screen.width * 0.4f, Screen.height * 0.1f), "BACK", playButton)){
				play=false;
				showStart=false;
				audio.PlayOneShot(backFX);
			}
		}
		// START is drawn outside the page branches, but showStart is only set on the level page
		// and is cleared by BACK.
		if (showStart)
		if (GUI.Button (new Rect (Screen.width * 0.65f , Screen.height * 0.7f , Screen.width * 0.4f, Screen.height * 0.1f), "START", playButton)){
			audio.PlayOneShot(clickFX);
			// The target is relative to the loaded scene's build index, so the menu's position in
			// the build order decides which scenes the offsets reach.
			Application.LoadLevel(Application.loadedLevel+loadLevel);
		}
	}
}
