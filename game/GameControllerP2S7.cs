/*
 * Runs a countdown that is shown in the HUD only while the player has control, and reloads the
 * same scene after a timeout once control returns.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameControllerP2S7 : MonoBehaviour {

	public GameObject hudCanvas;
	public Text Money, time;
	float playTime;
	bool levelRestart;
	float pauseTime;
	bool messageShown;
	void Start () {
		BubbleMessageController.showMessage(Constants.messages[13]);
	}

	void Update(){
		// messageShown is set at the end of the first Update, so the timer starts on the second
		// frame at the earliest.
		if(Variables.giveControlsToPlayer && messageShown){
			hudCanvas.SetActive(true);
			if(playTime == 0) {
				playTime = Time.time;
			}
			if(pauseTime != 0) {
				float diff = Time.time - pauseTime;
				playTime += diff; 
				pauseTime = 0;
			}
			// A 300 s limit with 45 s played leaves 255 s, giving mins 4 and secs 15, shown as
			// 04:15.
			float secs = Mathf.Floor((Constants.phase2LevelTime[4] - (Time.time - playTime)) % 60);
			float mins = Mathf.Floor((Constants.phase2LevelTime[4] - (Time.time - playTime)) / 60);
			if(mins < 0)
				mins = 0;
			time.text = string.Format("{0:00}:{1:00}", mins, secs);
			if(mins <= 0 && secs <= 0 && hudCanvas.activeSelf) {
				levelRestart = true;
				playTime = 0;
				pauseTime = 0;
				hudCanvas.SetActive(false);
				BubbleMessageController.showMessage(Constants.messages[8]);
				Variables.giveControlsToPlayer = false;
			}
		}
		messageShown=true;
		if(levelRestart && Variables.giveControlsToPlayer){
			Application.LoadLevel(Application.loadedLevel);
		}
	}
}
