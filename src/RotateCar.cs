using UnityEngine;

public class RotateCar : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Turns a fixed amount per frame, not per second, so the speed follows frame rate and
		// keeps going while paused.
		transform.Rotate (0, 0.1f, 0);
	}
}
