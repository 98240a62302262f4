/*
 * Drives a scene where a button press places the crane and reveals the first floor. Update then
 * watches the basement column's animator, and when its next state is "EndScene" it freezes the
 * floor and column at their final poses. After three seconds the level count, time bonus and best
 * score are updated and the next scene loads by build index.
 */
using UnityEngine;
using System.Collections;

public class GameControllerP2S5 : MonoBehaviour {

	public GameObject[] floors;
	public GameObject buildCanvas;
	public GameObject basementCol;
	public GameObject cranePos;
	public GameObject crane;
	public GameObject basementTransform;
	public GameObject colTransform;
	public GameObject[] extraVehicles;

	bool destroyedExtraVehices;

	AudioSource[] aud;

	void Start () {
		Application.targetFrameRate=30;
		Variables.CurrentLevel = Application.loadedLevel;
		Variables.phase1Over=true;
		aud = gameObject.GetComponents<AudioSource>();
		BubbleMessageController.showMessage(Constants.messages[5]);
	}

	bool levelUp;

	int slowFRCount;

	void Update(){

		// Counts consecutive frames under 20 fps and resets on any faster frame; once the count
		// passes the threshold, the extra vehicles are destroyed a single time.
		if(Variables.giveControlsToPlayer && !destroyedExtraVehices){
			if(1/Time.smoothDeltaTime < 20) {
				slowFRCount++;
				if(slowFRCount > Constants.SlowFRCountThreshold) {
					foreach(GameObject go in extraVehicles) Destroy(go);
					destroyedExtraVehices = true;
				}
			}
			else {
				slowFRCount = 0;
			}
		}

		// levelUp makes this block run once; the animators are disabled before the positions are
		// copied so they stop driving these transforms.
		if(!levelUp){
			if(basementCol.GetComponent<Animator>().GetNextAnimatorStateInfo(0).IsName("EndScene")){
				levelUp = true;
				floors[0].GetComponent<Animator>().enabled=false;
				basementCol.GetComponent<Animator>().enabled = false;
				floors[0].transform.localPosition = basementTransform.transform.localPosition;
				basementCol.transform.localPosition = colTransform.transform.localPosition;
				if(!aud[0].isPlaying){
					aud[0].Play();
				}
				StartCoroutine(loadLevel());
			}
		}
	}

	public void buildFloor(){
		crane.transform.position = cranePos.transform.position;
		crane.transform.rotation = cranePos.transform.rotation;
		buildCanvas.SetActive(false);
		floors[0].SetActive(true);
	}

	/// <summary>
	/// The bonus comes from the shared TimeController values: 1 min 30 s left adds 1*20 + 30*10 =
	/// 320 before the best score for slot 3 is kept.
	/// </summary>
	IEnumerator loadLevel(){
		yield return new WaitForSeconds(3);
		WaitScript.showWait();
		Variables.CurrentLevel += 1;
		if(Variables.CurrentLevel>Variables.Total_Levels_Played){
			Variables.Total_Levels_Played=Variables.CurrentLevel;
			Debug.Log(Variables.CurrentLevel+"    "+Variables.Total_Levels_Played);
		}
		Variables.tempScore+=(int)TimeController.mins*20+(int)TimeController.secs*10;
		if(Variables.tempScore>Variables.scoreBLevels[3]){
			Variables.scoreBLevels[3]=Variables.tempScore;
		}
		Variables.CheckHighScore();
		Application.LoadLevel(Application.loadedLevel+1);
	}
}
