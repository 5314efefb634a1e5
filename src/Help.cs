/*
 * Shows a help overlay at level start unless the player turned it off, freezing play while it is
 * up. When NoHelp is 0 or unset, Start disables the helicopter's controller and damage components
 * and the plane's Pause and LevelTimer, clears the static camera and fire flags, shows the canvas
 * and sets timeScale to 0. Otherwise it puts all of these into their running state. Both OnGUI
 * buttons restore that running state, and Do Not Show Again also saves NoHelp as 1 so later levels
 * and the main menu's toggle skip the overlay.
 */
using UnityEngine;
public class Help : MonoBehaviour {

	public GUIStyle button;
	public GameObject canvas;

	public GameObject player;
	public GameObject plane;
	/// <summary>
	/// Set in Start; OnGUI draws the buttons only while it is true.
	/// </summary>
	private bool show = true;

	// Use this for initialization
		void Start () {
		if (PlayerPrefs.GetInt ("NoHelp") == 0) {

			player.GetComponent<HeliController>().enabled = false;
			player.GetComponent<DamageManager>().enabled = false;
			plane.GetComponent<Pause>().enabled=false;
			plane.GetComponent<LevelTimer>().enabled=false;
			SmoothFollowBB.show=false;
			FireScript.started=false;
			if (!canvas.activeInHierarchy) {
				canvas.SetActive(true);
			}
			// OnGUI still runs with timeScale at 0, so the buttons stay clickable while the game
			// is frozen.
			Time.timeScale = 0;
			show = true;
		} else {
			player.GetComponent<HeliController>().enabled = true;
			player.GetComponent<DamageManager>().enabled = true;
			plane.GetComponent<Pause>().enabled=true;
			plane.GetComponent<LevelTimer>().enabled=true;
			SmoothFollowBB.show=true;
			FireScript.started=true;
			if (canvas.activeInHierarchy) {
				canvas.SetActive(false);
			}
			Time.timeScale = 1;
			show=false;
		}
		button.fontSize = Screen.width * 17 / 1000; 
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI () {
		if(show){

			if (GUI.Button (new Rect (Screen.width * 0.1f , Screen.height * 0.85f , Screen.width * 0.35f, Screen.height * 0.075f), "Close", button)) {

				player.GetComponent<HeliController>().enabled = true;
				player.GetComponent<DamageManager>().enabled = true;
				plane.GetComponent<Pause>().enabled=true;
				plane.GetComponent<LevelTimer>().enabled=true;
				SmoothFollowBB.show=true;
				FireScript.started=true;
				if (canvas.activeInHierarchy) {
					canvas.SetActive(false);
				}
				Time.timeScale = 1;
				show=false;
			}
			if (GUI.Button (new Rect (Screen.width * 0.55f , Screen.height * 0.85f , Screen.width * 0.35f, Screen.height * 0.075f), "Do Not Show Again", button)) {
				PlayerPrefs.SetInt("NoHelp",1);
				player.GetComponent<HeliController>().enabled = true;
				player.GetComponent<DamageManager>().enabled = true;
				plane.GetComponent<Pause>().enabled=true;
				plane.GetComponent<LevelTimer>().enabled=true;
				SmoothFollowBB.show=true;
				FireScript.started=true;
				if (canvas.activeInHierarchy) {
					canvas.SetActive(false);
				}
				Time.timeScale = 1;
				show=false;
			}
		}
	}
		
}
