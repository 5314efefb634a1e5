/*
 * Drives a slow-motion bullet camera for one shot. Start hides the first-person and gun cameras
 * and divides time scale by 70; Update eases time back up while the bullet flies, then within 7.5
 * units of the hit point detaches myCam, slows time toward 0.5 and swings the camera to watch.
 * Distance travelled, summed each frame, decides the moment of impact against the raycast distance
 * given by SetTarget. Impact plays the sound, spawns blood on the target and reports a head or
 * body shot to AnimalBehavior; 3.5 seconds of scaled time later setBack restores time and sets the
 * level outcome.
 */
using UnityEngine;

public class SniperBulletACam : MonoBehaviour {

	private Camera FPSMain;
	private Camera gunView;

	public GameObject myCam;

	public GameObject bloodEffect;

	private Vector3 rotationAngle;

	//Camera zoom
	private Vector3 camLerpPos;

	private Vector3 previousPos, currentPos;

	private float initialMaxDeltaTime;


	public void SetTarget(RaycastHit hit){
		target = hit;
	}
	//Target
	private RaycastHit target;
	
	//Distance tracking
	private float distanceCovered;

	private bool stopCam;

	private bool targetHit;

	private bool stopTimeLerp;

	public AudioClip hitFX;

	// Use this for initialization
	void Start () {

		previousPos = transform.position;
		currentPos = transform.position;
		FPSMain.enabled = false;
		gunView.enabled = false;

		stopTimeLerp = false;

		camLerpPos  = Vector3.zero;
		stopCam = false;
		targetHit = false;
		rotationAngle = new Vector3 (0,0,360);
		// fixedDeltaTime follows time scale so physics keeps about 50 steps per real second; at
		// 1/70 scale it becomes roughly 0.000286.
		Time.timeScale /= 70;
		Time.fixedDeltaTime = 0.02F * Time.timeScale;
		initialMaxDeltaTime = Time.maximumDeltaTime;
		Time.maximumDeltaTime /= 70;

	}

	void Awake(){
		FPSMain = GameObject.Find ("FPSCamera").camera;
		gunView = GameObject.Find ("GunView").camera;
	}
	
	// Update is called once per frame
	void Update () {
		
		currentPos = transform.position;

		distanceCovered += Vector3.Distance (currentPos, previousPos);


		if (!stopCam && !stopTimeLerp) {
						// deltaTime is scaled, so the climb toward 3.5 starts very slowly and
						// speeds up as time scale rises.
						Time.timeScale = Mathf.Lerp (Time.timeScale, 3.5f, Time.deltaTime * 0.8f);
						Time.fixedDeltaTime = 0.02F * Time.timeScale;
						Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;
				}


		transform.Rotate (rotationAngle * Time.deltaTime * 0.75f);
		// stopCam makes the detach and the fixed world offset below happen only once.
		if (Vector3.Distance (transform.position, target.point) <= 7.5f && !stopCam) {
						stopCam = true;
						myCam.transform.parent = null;
			camLerpPos = myCam.transform.position + new Vector3(0,4,5);
				}

		if (stopCam) {
						
						if(!stopTimeLerp){
						Time.timeScale = Mathf.Lerp (Time.timeScale, 0.5f, Time.deltaTime * 5f);
						Time.fixedDeltaTime = 0.02F * Time.timeScale;
						Time.maximumDeltaTime =  Time.timeScale * initialMaxDeltaTime;
				
						}
			
			myCam.transform.rotation = Quaternion.Slerp(myCam.transform.rotation,Quaternion.LookRotation(target.transform.position - myCam.transform.position),Time.deltaTime);
			
			myCam.transform.position = Vector3.Slerp(myCam.transform.position,camLerpPos,Time.deltaTime);
				}

		// targetHit limits impact to a single frame's handling.
		if (distanceCovered >= target.distance && !targetHit) {
			audio.PlayOneShot(hitFX);
			Invoke("setBack",3.5f);
						targetHit = true;
						GameObject blood = (GameObject)Instantiate (bloodEffect, transform.root.position, transform.root.rotation);
			blood.transform.parent = target.transform;

			string shotType;
			// Only a collider tagged "Head" counts as a head shot; every other tag is a body shot.
			if(target.collider.tag=="Head")
				shotType = "Head Shot";
			else
				shotType = "Body Shot";

			if(shotType == "Head Shot"){
				target.transform.root.GetComponent<AnimalBehavior>().GotHit(shotType,"Head");
			}
			else{
				target.transform.root.GetComponent<AnimalBehavior>().GotHit(shotType,"Body");
			}

						Destroy (blood, 2f);

				}


		previousPos = transform.position;

	

	}

	void setBack(){
		stopTimeLerp = true;

		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02F * Time.timeScale;
		Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;


		// The level clears when the animal's headShot flag matches a Head collider or bodyShot
		// matches a Body collider; any other case, including other tags, ends the game.
		if(target.transform.root.GetComponent<AnimalBehavior>().headShot && target.collider.tag=="Head")
		GamePlayScript.levelClear = true;
		else if(target.transform.root.GetComponent<AnimalBehavior>().bodyShot && target.collider.tag=="Body")
			GamePlayScript.levelClear = true;
		else
			GamePlayScript.gameOver = true;
	}
	
	
	
	
}
