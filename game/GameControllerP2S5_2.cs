/*
 * Runs a timed scene in which the player first guides construction vehicles and then builds the
 * ground floor, after which finished walls appear one at a time until the level is won. Update
 * shares the countdown fields with loadLevel. The timer runs only while the global control flag is
 * on and is paused while it is off. A timeout flags a restart, which loads the failure scene once
 * control returns.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class GameControllerP2S5_2 : MonoBehaviour {

	public GameObject[] vehicles;
	public GameObject constructionVehicles;
	public GameObject buildCanvas;
	public Text buildCanvasButtonText;
	public GameObject secondArrow;
	public GameObject floor1;
	public GameObject mainCam;
	public GameObject secCam;
	public GameObject cubeTransform;
	public GameObject columnsTransform;
	public GameObject[] finishedWalls;
	public GameObject hudCanvas;
	public Text Money, time, score;
	public GameObject[] removableObjects;
	public GameObject newConstructionMaterial;
	bool destroyedExtraVehices;

	int slowFRCount;
	int finishedWallNum;

	float playTime;
	bool levelRestart;
	float pauseTime;
	AudioSource[] aud;

	float mins,secs,previousSecs;

	int scoreGiven; 

	bool levelUp;

	/// <summary>
	/// The HUD is switched on only long enough for GameObject.Find to locate its texts, because
	/// Find skips inactive objects, and is then hidden until play starts.
	/// </summary>
	void Start () {
		Application.targetFrameRate=30;
		Variables.CurrentLevel = Application.loadedLevel;
		Variables.phase1Over=true;
		Variables.tempScore=0;
		hudCanvas.SetActive(true);
		time =GameObject.Find("ClockText").GetComponent<Text>();
		score = GameObject.Find("ScoreText").GetComponent<Text>();
		hudCanvas.SetActive(false);
		aud = gameObject.GetComponents<AudioSource>();
		BubbleMessageController.showMessage(Constants.messages[6]);
		BubbleMessageController.showMessage(Constants.messages[9]);
	}

	bool followScript = true;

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

		if(Variables.giveControlsToPlayer && !levelUp){
			hudCanvas.SetActive(true);
			// A playTime of 0 means the countdown has not started; a stored pauseTime moves the
			// start forward by the paused span, so paused seconds are not counted.
			if(playTime == 0) {
				playTime = Time.time;
			}
			if(pauseTime != 0) {
				float diff = Time.time - pauseTime;
				playTime += diff; 
				pauseTime = 0;
			}
			// With a 125 s limit and 10 s played, 115 s remain, giving secs 55 and mins 1, shown
			// as 01:55; below zero, mins is clamped to 0.
			secs = Mathf.Floor((Constants.phase2LevelTime[1] - (Time.time - playTime)) % 60);
			mins = Mathf.Floor((Constants.phase2LevelTime[1] - (Time.time - playTime)) / 60);
			if(mins < 0)
				mins = 0;
			time.text = string.Format("{0:00}:{1:00}", mins, secs);
			Variables.tempTime=string.Format("{0:00}:{1:00}", mins, secs);
			if(previousSecs==0){
				previousSecs=secs;
			}
			// Adds the base score each time the displayed second changes, at most five times per
			// scene.
			if(previousSecs!=secs && scoreGiven < 5){
				Variables.tempScore+=Constants.baseScorePhase2;
				previousSecs=secs;
				scoreGiven+=1;
			}
			// Fires once less than a second remains (0.7 s gives mins 0 and secs 0); hiding the
			// HUD stops it from firing again.
			if(mins <= 0 && secs <= 0 && hudCanvas.activeSelf) {
				aud[0].Play();
				levelRestart = true;
				playTime = 0;
				pauseTime = 0;
				hudCanvas.SetActive(false);
				BubbleMessageController.showMessage(Constants.messages[8]);
				Variables.giveControlsToPlayer = false;
				WaitScript.showWait();
			}
		}

		if(floor1.activeSelf){
			if(floor1.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("AnimationOver")){
				// After the floor animation ends, the Cube and Columns children are snapped to
				// their reference transforms; the loop stops at Columns, so children after it are
				// not visited.
				Transform[] tfs = floor1.GetComponentsInChildren<Transform>(true);
				floor1.GetComponent<Animator>().enabled=false;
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
				// Each pass here reveals the next finished wall; only after all of them are active
				// does a later pass level up.
				if(finishedWallNum < finishedWalls.Length){
					finishedWalls[finishedWallNum].SetActive(true);
					finishedWallNum+=1;
				}
				else if(!levelUp && finishedWallNum==finishedWalls.Length){
					levelUp=true;
					if(!aud[1].isPlaying){
						aud[1].Play();
					}
					WaitScript.showWait();
					Variables.CurrentLevel += 1;
					if(Variables.CurrentLevel>Variables.Total_Levels_Played){
						Variables.Total_Levels_Played=Variables.CurrentLevel;
					}
					StartCoroutine("loadLevel");
				}
			}
		}

		if(playTime != 0 && pauseTime == 0 && !Variables.giveControlsToPlayer) {
			pauseTime = Time.time;
		}

		if(levelRestart && Variables.giveControlsToPlayer){
			Variables.giveControlsToPlayer=false;
			Application.LoadLevel("LevelFail");
		}
		
		score.text=Variables.tempScore+"";
	}
	/// <summary>
	/// followScript sends the first call to start vehicle guidance and relabel the button; every
	/// later call builds the floor.
	/// </summary>
	public void guideVehicles(){
		if(followScript){
			newConstructionMaterial.SetActive(true);
			buildCanvas.SetActive(false);
			Variables.giveControlsToPlayer = true;
			secondArrow.SetActive(true);
			buildCanvasButtonText.text="Build Ground Floor";
			constructionVehicles.GetComponent<FollowVehicle>().enabled=true;
			followScript=false;
		}
		else{
			buildFirstFloor();
		}

	}

	void buildFirstFloor(){
			hudCanvas.SetActive(false);
			buildCanvas.SetActive(false);
			floor1.SetActive(true);
			mainCam.SetActive(false);
			secCam.SetActive(true);
	}

	IEnumerator loadLevel(){
		yield return new WaitForSeconds(3);
		// Uses this scene's last countdown values for the bonus and keeps the best score in slot
		// 4.
		Variables.tempScore+=(int)mins*20+(int)secs*10;
		if(Variables.tempScore>Variables.scoreBLevels[4]){
			Variables.scoreBLevels[4]=Variables.tempScore;
		}
		Variables.CheckHighScore();
		Application.LoadLevel(Application.loadedLevel+1);
	}

}
