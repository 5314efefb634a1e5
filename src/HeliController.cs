using UnityEngine;

/// <summary>
/// Flies the helicopter from held keys. start is true while it flies and false once it has
/// settled on the ground, which is when a landing point counts as reached.
/// </summary>
public class HeliController : MonoBehaviour {

	public bool start;
	// units per second, units per second squared, degrees per second
	float speed = 15f;
	float lift = 4f;
	float turnSpeed = 60f;

	// vertical speed: PageUp and PageDown change it, and it holds while neither is pressed
	float climb;

	// Use this for initialization
	void Start () {
		start = false;
		climb = 0;
		audio.Play ();
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKey (KeyCode.PageUp)) {
			start = true;
			climb += lift * Time.deltaTime;
		} else if (Input.GetKey (KeyCode.PageDown) && start) {
			climb -= lift * Time.deltaTime;
		}
		if (!start)
			return;

		float move = 0;
		if (Input.GetKey (KeyCode.UpArrow))
			move = speed;
		if (Input.GetKey (KeyCode.DownArrow))
			move = -speed;
		if (Input.GetKey (KeyCode.LeftArrow))
			transform.Rotate (0, -turnSpeed * Time.deltaTime, 0);
		if (Input.GetKey (KeyCode.RightArrow))
			transform.Rotate (0, turnSpeed * Time.deltaTime, 0);
		// moved by the transform: velocityMinimizer keeps the body's own velocity small
		transform.position += (transform.forward * move + Vector3.up * climb) * Time.deltaTime;

		// touching the ground ends the flight; the body rests a moment so it does not bounce
		if (transform.position.y <= 0 && climb <= 0) {
			transform.position = new Vector3 (transform.position.x, 0, transform.position.z);
			climb = 0;
			start = false;
			GetComponent<velocityMinimizer> ().Invoke ("off", 0);
		}
	}

	public void StopAnimation () {
		if (animation)
			animation.Stop ();
		audio.Stop ();
	}
}
