/*
 * Runs a timed scene in which the player builds further floors. When a floor's animation finishes,
 * its Cube and Columns children are snapped into place and a finished-floor object is revealed;
 * when that object's own animation completes, the level is won. Update keeps the countdown,
 * scoring and pause bookkeeping in fields shared with the coroutine. A timeout marks a restart,
 * and once control returns, loadLevel loads the failure scene instead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class GameControllerP2S5_3 : MonoBehaviour {

	public GameObject buildCanvas;
	public Text buildCanvasButtonText;
	public GameObject floor2;
	public GameObject floor3;
	public GameObject mainCam;
	public GameObject secCam;
	public GameObject cubeTransform;
	public GameObject columnsTransform;
	public GameObject finsihedFloorTransform;
	public GameObject finishedFloor2;
	public GameObject finishedFloor3;
	public GameObject hudCanvas;
	public Text Money, time, score;
	public GameObject[] removableObjects;
	bool destroyedExtraVehices;
	int slowFRCount;

	float playTime;
	bool levelRestart;
	float pauseTime;
	float mins,secs,previousSecs;
	int scoreGiven; 

	AudioSource[] aud;

	void Start () {
		Application.targetFrameRate=30;
		Variables.CurrentLevel = Application.loadedLevel;
		Variables.phase1Over=true;
		// The score is reset in Start, so each load of this scene begins from zero.
		Variables.tempScore=0;
		hudCanvas.SetActive(true);
		time =GameObject.Find("ClockText").GetComponent<Text>();
		score = GameObject.Find("ScoreText").GetComponent<Text>();
		hudCanvas.SetActive(false);
		aud = gameObject.GetComponents<AudioSource>();
		BubbleMessageController.showMessage(Constants.messages[10]);
	}
	
	bool levelUp;
	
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

		if(Variables.giveControlsToPlayer){
			hudCanvas.SetActive(true);
			if(playTime == 0) {
				playTime = Time.time;
			}
			if(pauseTime != 0) {
				float diff = Time.time - pauseTime;
				playTime += diff; 
				pauseTime = 0;
			}
			// With a 200 s limit and 15 s played, 185 s remain, giving secs 5 and mins 3, shown as
			// 03:05.
			secs = Mathf.Floor((Constants.phase2LevelTime[2] - (Time.time - playTime)) % 60);
			mins = Mathf.Floor((Constants.phase2LevelTime[2] - (Time.time - playTime)) / 60);
			if(mins < 0)
				mins = 0;
			time.text = string.Format("{0:00}:{1:00}", mins, secs);
			Variables.tempTime=string.Format("{0:00}:{1:00}", mins, secs);
			if(previousSecs==0){
				previousSecs=secs;
			}
			if(previousSecs!=secs && scoreGiven < 5){
				Variables.tempScore+=Constants.baseScorePhase2;
				previousSecs=secs;
				scoreGiven+=1;
			}
			// Triggers when under a second is left; it zeroes playTime and withdraws control, so
			// the pause recorder below stores nothing.
			if(mins <= 0 && secs <= 0 && hudCanvas.activeSelf) {

				if(!aud[1].isPlaying){
					aud[1].Play();
				}
				levelRestart = true;
				playTime = 0;
				pauseTime = 0;
				hudCanvas.SetActive(false);
				BubbleMessageController.showMessage(Constants.messages[8]);
				Variables.giveControlsToPlayer = false;
			}
		}

		if(floor2.activeSelf){
			if(floor2.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("AnimationOver")){
				// Snaps the Cube child and then the Columns child to their reference transforms;
				// the loop ends at Columns, so later children are never checked.
				Transform[] tfs = floor2.GetComponentsInChildren<Transform>(true);
				floor2.GetComponent<Animator>().enabled=false;
				foreach(Transform tf in tfs){
					if(tf.gameObject.name=="Cube"){
						tf.gameObject.transform.localPosition=cubeTransform.transform.localPosition;
						tf.gameObject.transform.localScale=cubeTransform.transform.localScale;
					}
					else if(tf.gameObject.name=="Columns"){
						tf.gameObject.SetActive(true);
						tf.gameObject.transform.localPosition=columnsTransform.transform.localPosition;
						tf.gameObject.transform.localScale=columnsTransform.transform.localScale;
						break;
					}
					
				}
				finishedFloor2.SetActive(true);
			}
		}

		if(floor3.activeSelf){
			// Uses the same snapping and reference transforms as floor2.
			if(floor3.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("AnimationOver")){
				Transform[] tfs = floor3.GetComponentsInChildren<Transform>(true);
				floor3.GetComponent<Animator>().enabled=false;
				foreach(Transform tf in tfs){
					if(tf.gameObject.name=="Cube"){
						tf.gameObject.transform.localPosition=cubeTransform.transform.localPosition;
						tf.gameObject.transform.localScale=cubeTransform.transform.localScale;
					}
					else if(tf.gameObject.name=="Columns"){
						tf.gameObject.SetActive(true);
						tf.gameObject.transform.localPosition=columnsTransform.transform.localPosition;
						tf.gameObject.transform.localScale=columnsTransform.transform.localScale;
						break;
					}
					
				}
				finishedFloor2.SetActive(true);
			}
		}
		// levelUp keeps the win from firing twice; the finished floor's scale is set from the
		// reference before the sound, wait screen and level bookkeeping run.
		if(!levelUp && finishedFloor2.activeSelf){
			if(finishedFloor2.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("AnimationOver")){
				levelUp=true;
				finishedFloor2.gameObject.transform.localScale=finsihedFloorTransform.transform.localScale;
				
				if(!aud[0].isPlaying){
					aud[0].Play();
				}
				WaitScript.showWait();
				Variables.CurrentLevel += 1;
				if(Variables.CurrentLevel>Variables.Total_Levels_Played){
					Variables.Total_Levels_Played=Variables.CurrentLevel;
				}
				StartCoroutine(loadLevel(Application.loadedLevel+1, true));
			}
		}

		if(playTime != 0 && pauseTime == 0 && !Variables.giveControlsToPlayer) {
			pauseTime = Time.time;
		}

		// A timeout sets levelRestart, and the failure path then waits until the control flag is
		// turned back on.
		if(levelRestart && Variables.giveControlsToPlayer){
			WaitScript.showWait();
			StartCoroutine(loadLevel(Application.loadedLevel, false));
		}
		
		score.text=Variables.tempScore+"";
	}

	public void buildFirstFloor(){
		hudCanvas.SetActive(false);
		buildCanvas.SetActive(false);
		floor2.SetActive(true);
		mainCam.SetActive(false);
		secCam.SetActive(true);
	}

	/// <summary>
	/// won picks the branch: a win adds the TimeController bonus (2 min 10 s left gives 40 + 100 =
	/// 140), keeps the best score in slot 5 and loads the next scene; otherwise the failure scene
	/// loads.
	/// </summary>
	IEnumerator loadLevel(int level, bool won){
		yield return new WaitForSeconds(3);
		if(won){
			Variables.tempScore+=(int)TimeController.mins*20+(int)TimeController.secs*10;
			if(Variables.tempScore>Variables.scoreBLevels[5]){
				Variables.scoreBLevels[5]=Variables.tempScore;
			}
			Variables.CheckHighScore();
			Application.LoadLevel(Application.loadedLevel+1);
		}
		else {
			Application.LoadLevel("LevelFail");
		}
	}

}
