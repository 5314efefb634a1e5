using UnityEngine;

/// <summary>
/// The sniper level's outcome, set by the bullet camera: LEVEL CLEAR or GAME OVER.
/// </summary>
public class GamePlayScript : MonoBehaviour {

	public static bool levelClear;
	public static bool gameOver;
	public GUIStyle heading;

	// Use this for initialization
	void Start () {
		levelClear = false;
		gameOver = false;
		heading.fontSize = Screen.width * 60 / 1000;
	}

	void OnGUI () {
		if (levelClear)
			GUI.Label (new Rect (Screen.width * 0.245f, Screen.height * 0.025f, Screen.width * 0.5f, Screen.height * 0.5f), "LEVEL CLEAR", heading);
		else if (gameOver)
			GUI.Label (new Rect (Screen.width * 0.245f, Screen.height * 0.025f, Screen.width * 0.5f, Screen.height * 0.5f), "GAME OVER", heading);
	}
}
