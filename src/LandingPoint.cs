using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Drives the mission on two pads named LandingPoint1 and LandingPoint2: put out the fire, land on
/// pad 1, watch the animated helicopter, then land on pad 2 to finish. Behaviour is chosen by the
/// GameObject name.
/// </summary>
public class LandingPoint : MonoBehaviour {

	//the helicopters
	GameObject heli,heliWithAnim,mainCamera;
	//the plane game object...actually is a GameObject with Pause script on it
	public Pause plane;
	//the level objective text
	public GameObject objectiveText;
	Texture2D blackT;
	
	//name of this landing point
	string name;
	
	//some variables used for checking states and stuff
	
	static bool animStarted;
	/// <summary>
	/// Static so both pad instances share progress; Start resets them, so every pad's Start runs at
	/// level load.
	/// </summary>
	public static bool reachedSecondLP;
	public static bool reachedFirstLP;
	bool activated;
	bool showBlack;
	bool timerON;
	bool fireTextShown;
	bool land1TextShown;
	bool land2TextShown;
	public AudioSource start,fireoff,hospital;
	public MapIndicator mapScript;
	//black out variables
	private float blackAlpha=0;
	
	private float timer;
	private float textShowTimer;
	private bool putOutFire;
	private bool rescuePeople;
	static Dictionary<string, int> hx;
	// Use this for initialization
	void Start () {
		if(objectiveText.activeInHierarchy){
			objectiveText.SetActive(false);
		}
		//deactiivate the animate heli
		heliWithAnim.SetActive(false);
		//get name
		name=gameObject.name;
		
		//disable the landing point
		Disable();
		
		//set variables to false
		reachedFirstLP=false;
		reachedSecondLP=false;
		activated=false;
		showBlack=false;
		timerON=false;
		animStarted=false;
		fireTextShown = false;
		land1TextShown = false;
		land2TextShown = false;
		blackAlpha = 0;
		timer = 0;
		textShowTimer = 0;
	}
	
	/// <summary>
	/// Looked up in Awake, before any Start, because Start deactivates the animated helicopter and
	/// Find returns only active objects.
	/// </summary>
	void Awake(){
		//get black texture from resources folder
		blackT = Resources.Load("Black", typeof(Texture2D)) as Texture2D;
		//get heli and heli with anim and main camera
		heli=GameObject.Find("Gunship");
		heliWithAnim=GameObject.Find("HeliForAnimation");
		mainCamera=GameObject.Find("Main Camera");
	}
	
	void Disable(){
		//disable the landing point
		gameObject.GetComponent<CapsuleCollider>().enabled=false;
		gameObject.GetComponent<MeshRenderer>().enabled=false;
		gameObject.tag = "Untagged";
	}
	
	void Enable(){
		//enable the landing point
		gameObject.GetComponent<CapsuleCollider>().enabled=true;
		gameObject.GetComponent<MeshRenderer>().enabled=true;
		gameObject.tag = "LandingPoint";
	}
	
	// Update is called once per frame
	void Update () {
		// Each message is shown once, guarded by its own flag, and textShowTimer restarts so the
		// message stays up for 6 seconds.
		if (FireScript.fireHealth == 0 && !land1TextShown) {//if the fire has been put out
			textShowTimer=0;
			land1TextShown=true;
			objectiveText.GetComponent<Text>().text="Good work! Now land the Helicopter slowly on the Helipad";
			if (!objectiveText.activeInHierarchy) {
				objectiveText.SetActive(true);
				fireoff.Play (); //play sound
			}
		}
		if (!fireTextShown) {//if the text for fire is not shown
			textShowTimer += Time.deltaTime;
			// The opening objective waits 6 seconds after load before appearing.
			if (textShowTimer >= 6) {//if 6 seconds passed
				textShowTimer=0;
				fireTextShown=true;
				objectiveText.GetComponent<Text>().text="Fly the Helicopter to the Fire Location and Put out the Fire,Good Luck";
				if (!objectiveText.activeInHierarchy) {
					objectiveText.SetActive(true);
					start.Play(); //play sound
				}
			}
		} else if (textShowTimer < 6) {
			textShowTimer += Time.deltaTime;
		} else if (objectiveText.activeInHierarchy) {//disable text
			objectiveText.SetActive(false);
		}

		if (timerON) {
			timer+=Time.deltaTime;
			// After a 3 second blackout the scene swaps: the first time it hands over to the
			// animated helicopter and hides the real one and its camera; the next time it swaps
			// back.
			if(timer>=3.0f){
				timerON=false;
				timer=0;
				showBlack=false;
				blackAlpha=0;
				if(reachedSecondLP){
					plane.Missioncomplete();
				}
				if(!animStarted&&!heliWithAnim.activeInHierarchy){
					animStarted=true;
					heliWithAnim.SetActive(true);
					heliWithAnim.transform.position=heli.transform.position;
					heliWithAnim.transform.rotation=heli.transform.rotation;
					heli.SetActive(false);
					mainCamera.SetActive(false);
				}else if(animStarted&&heliWithAnim.activeInHierarchy){
					heliWithAnim.SetActive(false);
					heli.SetActive(true);
					mainCamera.SetActive(true);
				}
			}
		}
		// Near the end of the animation the fade starts again. This keeps firing every frame while
		// the clip stays past 0.9, so the timer restarts until the animated helicopter is turned
		// off.
		if(animStarted && heliWithAnim.animation[heliWithAnim.animation.clip.name].normalizedTime>=0.9f){
			showBlack=true;
			blackAlpha=0;
			timerON=true;
			timer=0;
		}
		if(showBlack){
			// Lerping toward 1.2 instead of 1 lets the alpha actually reach 1 and clamp, instead
			// of easing forever below it; -0.2 does the same on fade-out.
			blackAlpha=Mathf.Lerp( blackAlpha , 1.2f , Time.deltaTime * 0.5f);
			if(blackAlpha>=1.0f){
				blackAlpha=1.0f;
				// Once the screen is fully black, HeliController.start is cleared.
				heli.GetComponent<HeliController>().start=false;
			}
		}else{
			blackAlpha=Mathf.Lerp( blackAlpha , -0.2f , Time.deltaTime * 0.5f );
			if(blackAlpha<=0.0f){
				blackAlpha=0.0f;
				if(animStarted&& heli.activeInHierarchy && !reachedSecondLP&&!land2TextShown){
					land2TextShown=true;
					textShowTimer=0;
					objectiveText.GetComponent<Text>().text="Get Back To the Hospital and Land with slow speed";
					if(!objectiveText.activeInHierarchy){
						objectiveText.SetActive(true);
						hospital.Play(); //play sound
					}
					
				}
			}
		}
		switch(name){//depending on the name of the landing point
		case "LandingPoint1":
			
			//if the health of the fire is 0
			if(FireScript.fireHealth==0){
				// putOutFire makes sure the objective counter goes up only once, though this
				// branch runs every frame while fireHealth is 0.
				if(!putOutFire){
					mapScript.incrementObjectives();
					putOutFire=true;
				}
				//if we did not reach the first landing point
				if(!reachedFirstLP && !activated){

					Enable();
					//make it active
					activated=true;
				}
				//if we did reach it
				if(reachedFirstLP && activated){
					//disable it
					Disable();
					activated=false;
				}
			}
			break;
		case "LandingPoint2":
			//if we did reach the first landing point and also second one is not activated
			if(reachedFirstLP && !activated)
			{
				if(!rescuePeople){
					mapScript.incrementObjectives();
					rescuePeople=true;
				}
				//make it active
				activated=true;
				Enable();
			}
			break;
		default:
			break;
			
		}
	}
	void OnTriggerStay(Collider other){
		if(other.tag=="Player"){
			//if the player is landing on the first landing point
			if(!other.GetComponent<HeliController>().start){//if the heli is not landing right now
				if(name=="LandingPoint1"){
					//set it to be true
					reachedFirstLP=true;
					showBlack=true;
					blackAlpha=0;
					timerON=true;
					timer=0;
				}
				//if we are landed on the second point
				if(name=="LandingPoint2"){
					//disable it
					Disable();
					//make the second reached point true
					reachedSecondLP=true;
					showBlack=true;
					blackAlpha=0;
					timerON=true;
					timer=0;
				}
			}
		}
	}

	void OnGUI(){
		if(showBlack){
			GUI.color = new Color(1 , 1 , 1 , blackAlpha);
			GUI.DrawTexture(new Rect(0 , 0 , Screen.width , Screen.height) , blackT);
		}else if(blackAlpha > 0.0f){
			GUI.color = new Color(1 , 1 , 1 , blackAlpha);
			GUI.DrawTexture(new Rect(0 , 0 , Screen.width , Screen.height) , blackT);
		}
		
	}
}
