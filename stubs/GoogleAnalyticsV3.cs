// Stand-in for the Google Analytics plug-in (not the real service): it sends nothing and only writes to the log.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {

	public static GoogleAnalyticsV3 instance;

	void Awake () {
		instance = this;
	}

	public void LogScreen (string title) {
		Debug.Log ("Analytics: screen " + title);
	}

	public void StartSession () {
		Debug.Log ("Analytics: session started");
	}
}
