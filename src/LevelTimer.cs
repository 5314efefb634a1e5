using UnityEngine;

/// <summary>
/// Counts the level's time down on scaled time and ends the game at zero.
/// </summary>
public class LevelTimer : MonoBehaviour {

	float levelTime = 180f;
	public GUIStyle style;

	Pause pause;
	float timeLeft;

	// Use this for initialization
	void Start () {
		pause = GetComponent<Pause> ();
		timeLeft = levelTime;
		style.fontSize = Screen.width * 45 / 1000;
	}

	// Update is called once per frame
	void Update () {
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0) {
			timeLeft = 0;
			pause.GameOver ();
		}
	}

	void OnGUI () {
		// hidden while paused, like the camera button
		if (!Pause.paused) {
			int seconds = (int)timeLeft;
			GUI.Label (new Rect (Screen.width * 0.45f, Screen.height * 0.025f, Screen.width * 0.1f, Screen.height * 0.1f), (seconds / 60) + ":" + (seconds % 60).ToString ("00"), style);
		}
	}
}
