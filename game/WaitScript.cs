/*
 * Holds the scene's "please wait" overlay; showWait shows it.
 */
using UnityEngine;

public class WaitScript : MonoBehaviour {

	public GameObject waitOverlay;

	private static GameObject overlay;

	void Awake () {
		overlay = waitOverlay;
	}

	public static void showWait () {
		if (overlay != null) {
			overlay.SetActive(true);
		}
	}
}
