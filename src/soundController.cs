using UnityEngine;

public class soundController : MonoBehaviour {
	
	void Awake()
	{
		
		// Reads the string key "Sound" that the menu's sound button stores.
		if(PlayerPrefs.GetString("Sound")!="FALSE")
		{
			
			// Play sound
			audio.Play();
			
		}
		else
		{
			
			
			// Stop sound
			audio.Stop();
			
		}
		
	}
	
	
	// Update is called once per frame
	void Update () {
		
	}
}
