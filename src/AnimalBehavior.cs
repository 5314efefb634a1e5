using UnityEngine;

/// <summary>
/// The sniper's target. headShot and bodyShot say which hit clears the level; GotHit marks it hit
/// and shows the shot type.
/// </summary>
public class AnimalBehavior : MonoBehaviour {

	public bool headShot;
	public bool bodyShot;
	public GUIStyle style;

	bool hit;
	string shot;

	public void GotHit (string shotType, string part) {
		hit = true;
		shot = shotType;
		Debug.Log ("Animal hit: " + part);
	}

	void OnGUI () {
		if (hit) {
			GUI.Label (new Rect (Screen.width * 0.4f, Screen.height * 0.2f, Screen.width * 0.3f, Screen.height * 0.1f), shot, style);
		}
	}
}
