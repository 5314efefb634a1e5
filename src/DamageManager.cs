using UnityEngine;

/// <summary>
/// A touch-down faster than safeSpeed is a crash and ends the game through the pause object.
/// </summary>
public class DamageManager : MonoBehaviour {

	//the GameObject with Pause script on it
	public Pause plane;
	float safeSpeed = 3f;

	// falling speed in the last frame, from the height in the frame before
	float fall;
	float lastY;

	// Update is called once per frame
	void Update () {
		if (transform.position.y <= 0 && fall > safeSpeed) {
			plane.GameOver ();
		}
		fall = (lastY - transform.position.y) / Time.deltaTime;
		lastY = transform.position.y;
	}
}
