using UnityEngine;

public class Water2 : MonoBehaviour {

	ParticleEmitter myParent;

	// Use this for initialization
	void Start () {
	
	}


	void Awake(){
		// Needs a parent with a ParticleEmitter.
		myParent = transform.parent.GetComponent<ParticleEmitter> ();

	}

	// Update is called once per frame
	void Update () {
	
		// Copies the parent emitter's emit flag each frame.
		if (myParent.emit&& !particleEmitter.emit) {
				particleEmitter.emit = true;
		}
		if (!myParent.emit&& particleEmitter.emit) {
				particleEmitter.emit = false;
		}

	}
}
