/*
 * Runs the in-mission pause, mission-complete and game-over screens. Update turns Escape presses
 * and touches on the on-screen button into pause or unpause calls, and OnGUI draws whichever panel
 * the static flags select. pause, GameOver and Missioncomplete each freeze time, disable the
 * Player-tagged HeliController, hide bgBars and pause the audio listener; unpause reverses this
 * only while neither ending flag is set. Within a scene the ending flags only ever become true, so
 * after an ending the only ways out are Restart, Menu or next, which load a scene. Click sounds
 * play only when the "Sound" preference is not "FALSE".
 */
using UnityEngine;

/// <summary>
/// Holds the mission state in statics (paused, Gameover, MissionComplete) so other scripts can read
/// it. Start resets them because statics survive scene loads.
/// </summary>
public class Pause : MonoBehaviour {
	public static  bool  paused ;
	public  static bool Gameover;
	public static bool MissionComplete;

	public bool pause1;
	private Texture2D panel, pauseT;
	public GUIStyle heading;
	public GUIStyle button;

	public GameObject PauseMenu;
	public GameObject GameOverDialog,MissionCompdialog;

	public GameObject bgBars;
	public GameObject patients;

	public AudioClip click;

	public GameObject gameover;

	private Rect pauseRect,pauseRectN,pauseRectP;


	void Awake(){

		button.normal.background = Resources.Load("emt@",typeof(Texture2D)) as Texture2D;
		Debug.Log ("asdsadassssssssss");
		button.hover.background=Resources.Load("emt hor@",typeof(Texture2D)) as Texture2D;
		panel = Resources.Load ("box@", typeof(Texture2D)) as Texture2D;
		pauseT = Resources.Load ("PAUSE@", typeof(Texture2D)) as Texture2D;

	}

	// Use this for initialization
	void  Start () {

		// Time scale carries over between scenes, so a scene left paused or ended at 0 would
		// otherwise start frozen.
		Time.timeScale=1.0f;
		// patients is shown at every start and hidden again by Update once
		// LandingPoint.reachedFirstLP is set.
		if (!patients.activeInHierarchy) {
			patients.SetActive(true);		}

		// Font sizes follow screen width with integer division: a 1280-pixel-wide screen gives 76
		// for the heading and 44 for buttons.
		heading.fontSize = Screen.width*60/1000;
		button.fontSize = Screen.width*35/1000;





		// Keeps the display on during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		paused = false;
		Gameover =false;
		MissionComplete=false;


		// Normal and pressed pause-button squares, both sized from screen width; the pressed one
		// is 20% larger and shares the same horizontal centre at 0.1 of the width.
		pauseRectN = new Rect(Screen.width*0.05f,Screen.height*0.025f, Screen.width*0.1f,Screen.width*0.1f);
		pauseRectP = new Rect(Screen.width*0.04f,Screen.height*0.04f,Screen.width*0.12f,Screen.width*0.12f);
		
		pauseRect = pauseRectN;
		
		

		// Only the exact string "FALSE" mutes; any other stored value, or none, sets full volume
		// and unpauses the listener.
		if(PlayerPrefs.GetString("Sound") == "FALSE")
		{
			Debug.Log("Sound turned off");
			AudioListener.volume=0;
		}	
		else{
			AudioListener.pause=false;
			AudioListener.volume=1.0f;
		}

	}

	/// <summary>
	/// Missioncomplete runs first, while MissionComplete is still false, so it can record
	/// LevelClear; setting the flag afterwards still marks completion if Missioncomplete skipped
	/// because paused or Gameover was already set.
	/// </summary>
	public void complete()
	{
		Missioncomplete();
		MissionComplete=true;
	}

	// Update is called once per frame
	void  Update ()
	{
		if(patients.activeInHierarchy && LandingPoint.reachedFirstLP)
			patients.SetActive (false);
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			
			if(paused==true)
			{
				unpause();
			}
			else if(!paused)
			{
				pause();
			}
		}
		
		// A touch inside the button shows the pressed size and toggles pause when it ends there;
		// with several touches, the last one checked decides the size.
		foreach(Touch touch in Input.touches)
		{
			// Touch positions start at the bottom-left and GUI rects at the top-left, so y is
			// flipped before the test.
			Vector2 touchPoint = new Vector2(touch.position.x,Screen.height-touch.position.y);
			// The test uses the current rect, so after the first frame of a press it checks the
			// larger pressed square.
			if(pauseRect.Contains(touchPoint))
			{
				pauseRect = pauseRectP;
				if(touch.phase == TouchPhase.Ended)
				{
					if(paused==false)
						
					{
						pause();
					}
					else
					{
						
						unpause();
					}
					
				}
				
			}
			else
			{
				pauseRect = pauseRectN;
			}
			
			
		}
		if(Input.touchCount == 0)
		{
			pauseRect =pauseRectN;
		}
		
		
	}
	
	
	
	/// <summary>
	/// The Pause preference and click are set even when an ending flag blocks the rest. A time
	/// scale of 0 halts physics and scaled motion, while OnGUI keeps running so the panel buttons
	/// still respond.
	/// </summary>
	public void pause()
	{


		PlayerPrefs.SetInt("Pause",1);
		Debug.Log("Ad activated");

		if(PlayerPrefs.GetString("Sound") != "FALSE")
		{
			AudioSource.PlayClipAtPoint(click, new Vector3(0, 0, 0));
		}
		
		
		if(!Gameover)
		{
			if(!MissionComplete)
			{
				Time.timeScale=0;
				paused=true;
				
				
				// Without a Player-tagged object only time, sound and UI change.
				if (GameObject.FindGameObjectWithTag("Player")) {
					
					GameObject.FindGameObjectWithTag("Player").GetComponent<HeliController>().enabled=false;
					
					
				}
				
				bgBars.SetActive(false);			
				
				AudioListener.pause=true;
				PauseMenu.SetActive(true);
				paused=true;
			}
			
			
		}
		
		
		
	}
	
	/// <summary>
	/// Does nothing once Gameover or MissionComplete is set, so neither Escape nor the button can
	/// dismiss an ending screen.
	/// </summary>
	public void unpause()
	{
		if(!Gameover)
		{	
			if(!MissionComplete)
			{
				Time.timeScale=1.0f;
				if (GameObject.FindGameObjectWithTag("Player")) {
					GameObject.FindGameObjectWithTag("Player").GetComponent<HeliController>().enabled=true;
					
				}
				
				AudioListener.pause=false;
				paused=false;
				PauseMenu.SetActive(false);
				
				
				bgBars.SetActive(true);
				
			}
			
		}
		
	}
	
	
	public void Resume()
	{
		if(PlayerPrefs.GetString("Sound") != "FALSE")
		{
			AudioSource.PlayClipAtPoint(click, new Vector3(0, 0, 0));
		}
		unpause();
	}
	
	
	public void Menu()
	{
		if(PlayerPrefs.GetString("Sound") != "FALSE")
		{
			AudioSource.PlayClipAtPoint(click, new Vector3(0, 0, 0));
		}
		
		unpause();
		
		Application.LoadLevel("HeliMainMenu");
		
	}
	
	
	public void Restart()
	{
		
		if(PlayerPrefs.GetString("Sound") != "FALSE")
		{
			AudioSource.PlayClipAtPoint(click, new Vector3(0, 0, 0));
		}
		unpause();
		// Needed because unpause is skipped after an ending, which would leave time at 0 while the
		// next scene loads.
		Time.timeScale = 1.0f;
		
		Application.LoadLevel(Application.loadedLevel);
		
		
	}
	
	public void next()
	{
		unpause();
		
		// Loads the next build index, so it relies on missions being in consecutive build order.
		Application.LoadLevel(Application.loadedLevel+1);
		
		
	}
	
	public void GameOver()
	{			
		// Ignored when the game is already over or once LandingPoint.reachedSecondLP is set.
		if(!Gameover && !LandingPoint.reachedSecondLP)
		{
			Time.timeScale=0;
			bgBars.SetActive(false);
			paused=true;
			
			
			if (GameObject.FindGameObjectWithTag("Player")) {
				
				GameObject.FindGameObjectWithTag("Player").GetComponent<HeliController>().enabled=false;
				
				
			}
			bgBars.SetActive(false);			
			
			AudioListener.pause=true;
			
			Debug.Log ("Game Over");
			if(Gameover==false)
			{
				PlayerPrefs.SetInt("GameOver",1);
				
				Debug.Log ("Ad activated");
			}
			Gameover = true;
			
			
			
			if (GameObject.FindGameObjectWithTag("Player")) {
				
				GameObject.FindGameObjectWithTag("Player").GetComponent<HeliController>().enabled=false;
				GameObject.FindGameObjectWithTag("Player").GetComponent<HeliController>().StopAnimation();
			}
		}
		
		
	}
	
	
	public void nextMission()
	{
		next();
	}
	
	
	public void restartMission()
	{
		
		Restart();
	}
	
	public void mainMenu()
	{
		Menu();
	}
	
	
	
	public void Missioncomplete()
	{
		
		// Runs only when nothing is paused and the game is not over. Setting paused then blocks
		// any repeat call.
		if(paused==false&&Gameover==false)
		{
			
			
			
			Debug.Log("Mission Complete Function");
			
			Time.timeScale=1.0f;
			
			
			if(!MissionComplete)
			{
				PlayerPrefs.SetInt("LevelClear",1);
				Debug.Log ("Ad activated");
			}
			
			
			MissionComplete=true;
			paused=true;
			
			Time.timeScale=0;
			
			if (GameObject.FindGameObjectWithTag("Player")) {
				
				GameObject.FindGameObjectWithTag("Player").GetComponent<HeliController>().enabled=false;
				
			}
			bgBars.SetActive(false);			
			
			AudioListener.pause=true;
			
			if (GameObject.FindGameObjectWithTag("Player")) {
				
				GameObject.FindGameObjectWithTag("Player").GetComponent<HeliController>().enabled=false;
				GameObject.FindGameObjectWithTag("Player").GetComponent<HeliController>().StopAnimation();
			}
			
			// Unlocks the following mission by exact scene name: in HeliScene_3 this stores
			// UnlockedLevel4 as "TRUE"; exact comparison keeps HeliScene_1 from matching
			// HeliScene_10.
			for(int i=1;i<=10;i++)
			{
				
				if(Application.loadedLevelName == "HeliScene_"+i)
				{
					PlayerPrefs.SetString("UnlockedLevel"+(i+1),"TRUE");
					
				}
				
			}
			
			
			bgBars.SetActive(false);
			
			
			
			
			
		}
		
		
	}
	
	void OnGUI()
	{
		
		// While paused is set, this draws one panel, checked in order: pause, mission complete,
		// game over. Otherwise it draws only the pause button.
		if(paused == true)
		{
			
			if(!Gameover && !MissionComplete)
			{
				Debug.Log("Wrong place");
				
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),panel);
				GUI.Label(new Rect(Screen.width*0.245f,Screen.height*0.025f,Screen.width*0.5f,Screen.height*0.5f),"GAME PAUSED",heading);
				
				if(GUI.Button(new Rect(Screen.width*0.2875f,Screen.height*0.325f,Screen.width*0.4f,Screen.height*0.1f),"RESUME",button))
				{
					unpause();
				}
				
				if(GUI.Button(new Rect(Screen.width*0.2875f,Screen.height*0.475f,Screen.width*0.4f,Screen.height*0.1f),"RESTART",button))
				{
					Restart();
				}
				
				if(GUI.Button(new Rect(Screen.width*0.2875f,Screen.height*0.625f,Screen.width*0.4f,Screen.height*0.1f),"MENU",button))
				{
					Menu();
				}
			}
			
			else if(MissionComplete == true)
			{
				
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),panel);
				Debug.Log("Here");
				// HeliScene_10 counts as the last mission: it shows GAME COMPLETE and, through the
				// short-circuit below, never draws the NEXT button.
				if(!(Application.loadedLevelName == "HeliScene_10"))
					GUI.Label(new Rect(Screen.width*0.245f,Screen.height*0.025f,Screen.width*0.5f,Screen.height*0.5f),"MISSION COMPLETE",heading);
				else
					GUI.Label(new Rect(Screen.width*0.245f,Screen.height*0.025f,Screen.width*0.5f,Screen.height*0.5f),"GAME COMPLETE",heading);
				
				if(!(Application.loadedLevelName == "HeliScene_10")&& GUI.Button(new Rect(Screen.width*0.2875f,Screen.height*0.325f,Screen.width*0.4f,Screen.height*0.1f),"NEXT",button))
				{
					next();
				}
				
				if(GUI.Button(new Rect(Screen.width*0.2875f,Screen.height*0.475f,Screen.width*0.4f,Screen.height*0.1f),"RESTART",button))
				{
					Restart();
				}
				
				if(GUI.Button(new Rect(Screen.width*0.2875f,Screen.height*0.625f,Screen.width*0.4f,Screen.height*0.1f),"MENU",button))
				{
					Menu();
				}
				
			}
			
			else if(Gameover==true)
			{
				
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),panel);
				
				Debug.Log("In game over");
				
				GUI.Label(new Rect(Screen.width*0.245f,Screen.height*0.025f,Screen.width*0.5f,Screen.height*0.5f),"GAME OVER",heading);
				
				if(GUI.Button(new Rect(Screen.width*0.2875f,Screen.height*0.4f,Screen.width*0.4f,Screen.height*0.1f),"RESTART",button))
				{
					

					
					Restart();
				}
				if(GUI.Button(new Rect(Screen.width*0.2875f,Screen.height*0.55f,Screen.width*0.4f,Screen.height*0.1f),"MENU",button)) 
				{
					

					
					Menu();
				}
			}
		}
		
		else
		{
			// Not paused: only the pause button is drawn, at the normal or pressed size chosen by
			// Update.
			GUI.DrawTexture(pauseRect,pauseT);
		}
		
	}
}
