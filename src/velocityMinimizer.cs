using UnityEngine;

public class velocityMinimizer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		rigidbody.velocity = rigidbody.velocity.normalized;
	
	}

	/// <summary>
	/// Makes the body kinematic for 0.3 seconds of scaled time, then restores it through on.
	/// </summary>
	void off()
	{
		rigidbody.isKinematic = true;
		Invoke ("on", 0.3f);
	}

	void on()
	{
		rigidbody.isKinematic = false;
	}
}
