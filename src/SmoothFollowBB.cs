/*
 * Keeps a camera behind the Player-tagged object and cycles it through three preset views, eased
 * rather than snapped. Update reads taps on an on-screen button or the C key to advance camPos,
 * picks that view's distance, height and angle, and moves the eased values part of the way toward
 * them; LateUpdate then places the camera from the eased values after the target has moved for the
 * frame. OnGUI draws the button only while not paused and while the static show flag is set.
 */
using UnityEngine;

public class SmoothFollowBB : MonoBehaviour {

	public static bool show = true;
	
	
	public float distance = 15f;
	public float height = 1f;
	
	Transform target;

	Texture2D camButtonT;
	Rect camRect, camRectP,camRectN;

	float dist;
	float ht;
	float angle;
	float lerpDist;
	float lerpHeight;
	float lerpAngle;

	int camPos;

	void Awake(){
		target = GameObject.FindGameObjectWithTag ("Player").transform;

		camButtonT = Resources.Load("CAMERA@",typeof(Texture2D)) as Texture2D;
	}

	// Use this for initialization
	void Start () {



		camRectN = new Rect(Screen.width*0.85f,Screen.height*0.025f,Screen.width*0.1f,Screen.width*0.1f);
		camRectP = new Rect(Screen.width*0.8375f,Screen.height*0.0125f,Screen.width*0.125f,Screen.width*0.125f);
		camRect = camRectN;

		dist = distance;
		ht = height;

		camPos = 0;
		// Starts tilted by 6 and eases to 0, since every view sets angle to 0.
		angle = 6f;

		lerpDist = dist;
		lerpHeight = ht;
		lerpAngle = angle;

	}

	// Update is called once per frame
	void LateUpdate () {

		// The camera removes itself once its target is destroyed.
		if(!target)
		{
			Destroy( this.gameObject ) ;
			return ;
		}


	
		transform.position =  target.position - target.forward * lerpDist + Vector3.up * lerpHeight;
		transform.LookAt (target);
		// Subtracts lerpAngle from the look-at pitch and copies the target's yaw.
		transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x-lerpAngle,target.localEulerAngles.y,transform.localEulerAngles.z);

	}

	void Update(){



		foreach(Touch touch in  Input.touches)
		{
			Vector2 p = new Vector2(touch.position.x,Screen.height-touch.position.y);
			if(camRect.Contains(p))
			{
				camRect = camRectP;
				if(touch.phase == TouchPhase.Ended)
				{
					camPos ++;
				}
			}
			
			else
			{
				camRect = camRectN;
			}
			
		}

		
		if(Input.touchCount == 0)
		{
			camRect = camRectN;
		}


		if(Input.GetKeyDown(KeyCode.C))
		{
			camPos++;
		}

		if(camPos >= 3)
		{
			camPos = 0;
		}

		switch(camPos)
		{
		case 0:
			ht = height;
			dist = distance;
			angle = 0;
			break;
		
		case 1: 
			ht = 4f;
			dist = 10;
			angle = 0;
			break;

		case 2: 
			ht = 10;
			dist = 0.5f;
			angle = 0;
			break;
		
		}
	// With t = deltaTime * 2, at 60 frames per second each frame closes about 3% of the remaining
	// gap.
	lerpDist = Mathf.Lerp(lerpDist,dist,Time.deltaTime * 2.0f);	
	lerpHeight = Mathf.Lerp(lerpHeight,ht,Time.deltaTime * 2.0f);
	lerpAngle = Mathf.Lerp(lerpAngle,angle,Time.deltaTime * 2.0f);





	}

	void OnGUI(){
	
		if(!Pause.paused && show){
			GUI.DrawTexture(camRect,camButtonT);

		}

	}


}
