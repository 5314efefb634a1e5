/*
 * Shows a full-screen title image with a pulsing "TAP TO CONTINUE" label, logs the screen to
 * analytics when available, and loads build index 1 on any key or mouse press.
 */
using UnityEngine;

public class TapToContinue : MonoBehaviour {
	
	public Texture2D tapBG;
	public GUIStyle style;
	public AudioClip click;
	
	// Use this for initialization
	void Start () {
			
		if(GoogleAnalyticsV3.instance)
		{
			GoogleAnalyticsV3.instance.LogScreen("TapScreen");			
			GoogleAnalyticsV3.instance.StartSession();
			
		}
		
		if(PlayerPrefs.GetString("Sound") == "FALSE")
		{
			AudioListener.volume=0;
		}	
		else
		{
			AudioListener.volume=1.0f;
		}
		
		val = 1.0f;
		positive = false;
		
		style.fontSize = Screen.width*75/1000;
		
	}
	
	float val;
	bool positive;
	
	// Update is called once per frame
	void Update () {
		if(Input.anyKeyDown)
		{
			audio.PlayOneShot(click);
			Application.LoadLevel(1);
		}
		
		if(positive)
		{
			// Lerping toward 1.2 and -0.2 overshoots the 1 and 0 turn points so they are actually
			// crossed; the step is per frame, so pulse speed depends on frame rate.
			val = Mathf.Lerp(val,1.2f,0.02f);
			if(val>=1.0f)
				positive = false;
		}
		
		else
		{
			val = Mathf.Lerp(val,-0.2f,0.02f);
			if(val<=0.0f)
				positive = true;
		}
		

		
	}
	
	void OnGUI()
	{
		
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),tapBG);
		
		// Set after the background is drawn, so only the label fades.
		GUI.color = new Color(1,1,1,val);
		GUI.Label(new Rect(Screen.width*0.325f,Screen.height*0.70f,Screen.width*0.6f,Screen.height*0.3f),"TAP TO CONTINUE",style);
		
	}
	
	
	
}
