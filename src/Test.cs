using UnityEngine;

public class Test : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

			// Forces 30% alpha every frame, overriding any other colour change.
			renderer.material.color = new Color(1,1,1,0.3f);


	}
}
