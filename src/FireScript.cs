using UnityEngine;

/// <summary>
/// The fire. While started, the helicopter hovering over it lowers fireHealth; at exactly 0 the
/// fire is out and its emitter stops. Both are static so the landing points can read them.
/// </summary>
public class FireScript : MonoBehaviour {

	public static bool started;
	public static float fireHealth;

	float health = 100f;
	// health lost per second under the helicopter
	float waterRate = 25f;
	// how far off the helicopter may hover, along the ground
	float reach = 8f;

	HeliController heli;

	// Use this for initialization
	void Start () {
		fireHealth = health;
		heli = GameObject.FindGameObjectWithTag ("Player").GetComponent<HeliController> ();
	}

	// Update is called once per frame
	void Update () {
		if (!started || fireHealth == 0)
			return;
		Vector3 offset = heli.transform.position - transform.position;
		offset.y = 0;
		if (heli.start && offset.magnitude <= reach) {
			fireHealth -= waterRate * Time.deltaTime;
			if (fireHealth <= 0) {
				fireHealth = 0;
				particleEmitter.emit = false;
			}
		}
	}
}
