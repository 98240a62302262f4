// Stand-in for Google's analytics plugin (GoogleAnalyticsV3), a service: it logs the screen's name
// with Debug.Log and sends nothing.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {

	public void LogScreen(string title) {
		Debug.Log("Analytics screen: " + title);
	}
}
