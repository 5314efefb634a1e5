using UnityEngine;

/// <summary>
/// Points the player at the current objective (the fire, then pad 1, then pad 2) with its name
/// and distance from the helicopter.
/// </summary>
public class MapIndicator : MonoBehaviour {

	public Transform[] objectives;
	public GUIStyle style;

	Transform player;
	int current;

	void Awake () {
		player = GameObject.FindGameObjectWithTag ("Player").transform;
	}

	// Use this for initialization
	void Start () {
		current = 0;
		style.fontSize = Screen.width * 30 / 1000;
	}

	public void incrementObjectives () {
		if (current < objectives.Length - 1)
			current++;
	}

	void OnGUI () {
		if (!Pause.paused) {
			Transform target = objectives[current];
			int distance = (int)Vector3.Distance (player.position, target.position);
			GUI.Label (new Rect (Screen.width * 0.7f, Screen.height * 0.9f, Screen.width * 0.3f, Screen.height * 0.1f), target.name + " " + distance + "m", style);
		}
	}
}
