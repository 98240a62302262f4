/*
 * Shows a closing message over a character's animation and moves to the next scene when the
 * message is dismissed after being marked as shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameControllerP2S6 : MonoBehaviour {

	public GameObject BelvitoSb, messageCanvas;
	public Text messgeText;
	bool destroyedExtraVehices;

	bool messageShown;

	public GameObject[] removableObjects;

	int slowFRCount;

	void Update(){

		if(Variables.giveControlsToPlayer && !destroyedExtraVehices){
			if(1/Time.smoothDeltaTime < 20) {
				slowFRCount++;
				if(slowFRCount > Constants.SlowFRCountThreshold) {
					foreach(GameObject go in removableObjects) Destroy(go);
					destroyedExtraVehices = true;
				}
			}
			else {
				slowFRCount = 0;
			}
		}

		if(!messageShown){
			if(BelvitoSb.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("EndAnimation")){
				messageShown=true;
			}
		}

		// Whenever the canvas is inactive, Update fills the text, reopens the canvas and sets
		// messageShown, so the gesture check below runs only while messageShown is still false.
		if(!messageCanvas.activeSelf){
			messgeText.text="This Hospital is made by the people and for the people of Pakistan";
			messageCanvas.SetActive(true);
			messageShown = true;
		}

		if(!messageShown){
			if(BelvitoSb.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Public Gesture 2")){
				messageCanvas.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Hides the canvas; the next scene loads only if messageShown is already true.
	/// </summary>
	public void dismissMessage(){
		messageCanvas.SetActive(false);
		if(messageShown){
			Application.LoadLevel(Application.loadedLevel+1);
		}
	}
}
