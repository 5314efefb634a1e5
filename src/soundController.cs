using UnityEngine;

public class soundController : MonoBehaviour {
	
	void Awake()
	{
		
		// Reads the integer key "sound", default 1, which is separate from the string key "Sound".
		if(PlayerPrefs.GetInt("sound",1)==1)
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
