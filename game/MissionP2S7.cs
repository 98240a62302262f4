/*
 * Runs a debris-clearing stage. The vehicle collects Bushes triggers, and once it has collected as
 * many as the debri array holds, controls are taken away and a coroutine scores the run and loads
 * the next scene after three seconds. While the player drives, a frame rate that stays below 20
 * destroys removableObjects once. Collisions cost points, gated by the crash clip so that
 * continuous contact deducts once per playback.
 */
using UnityEngine;
using System.Collections;

public class MissionP2S7 : MonoBehaviour {
	
	public GameObject[] debri;
	public GameObject[] removableObjects;
	bool destroyedExtraVehices;
	int debriCount;
	AudioSource[] aud;
	bool levelUp;
	int slowFRCount;

	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 30;
		Variables.CurrentLevel = Application.loadedLevel;
		Variables.phase1Over = true;
		aud = gameObject.GetComponents<AudioSource>();
		BubbleMessageController.showMessage(Constants.messages[13]);
	}
	
	void Update() {
		
		if(Variables.giveControlsToPlayer && !destroyedExtraVehices) {
			// This is the smoothed frame rate: a smoothDeltaTime of 0.06 gives about 16.7, which
			// counts as a slow frame, and any frame at 20 or above resets the count.
			float framesPerSecond = 1.0f / Time.smoothDeltaTime;
			if(framesPerSecond < 20) {
				slowFRCount++;
				if(slowFRCount > Constants.SlowFRCountThreshold) {
					foreach(GameObject go in removableObjects) {
						Destroy(go);
					}
					
					destroyedExtraVehices = true;
				}
			}
			else
				slowFRCount = 0;
		}
	}
	
	//Detects debri on the path
	void OnTriggerEnter (Collider col)
	{
		if(col.tag == "Bushes")
		{
			aud[1].Play();
			col.gameObject.SetActive(false);
			debriCount++;
			// This counts Bushes triggers, not the debri entries themselves, and levelUp keeps
			// completion from running twice.
			if(!levelUp && debriCount == debri.Length) {
				levelUp = true;
				Variables.giveControlsToPlayer = false;
				if(!aud[2].isPlaying)
				{
					aud[2].Play();
				}
				WaitScript.showWait();
				// The level counter advances before the score is banked, and Total_Levels_Played
				// only ever rises.
				Variables.CurrentLevel++;
				if( Variables.CurrentLevel > Variables.Total_Levels_Played)
				{
					Variables.Total_Levels_Played = Variables.CurrentLevel;
				}
				StartCoroutine(loadLevel(1));
			}
		}
	}
	
	void OnCollisionEnter(Collision col)
	{
		if(!aud[0].isPlaying && Variables.giveControlsToPlayer && col.gameObject.tag != "FalsePlane")
		{			
			Variables.tempScore -= Constants.collisionScoreDeductionPhase2;
			aud[0].Play();
		}
	}
	
	void OnCollisionStay(Collision col)
	{
		if(!aud[0].isPlaying && Variables.giveControlsToPlayer && col.gameObject.tag != "FalsePlane")
		{
			Variables.tempScore -= Constants.collisionScoreDeductionPhase2;
			aud[0].Play();
		}
	}
	
	IEnumerator loadLevel(int level)
	{
		yield return new WaitForSeconds(3f);
		if(level == 1)
		{
			// Time bonus: with mins at 2 and secs at 15, this adds 2*20 + 15*10 = 190.
			Variables.tempScore += (int)TimeController.mins*20 + (int)TimeController.secs*10;
			Debug.Log(Variables.tempScore);
		
			if(Variables.tempScore > Variables.scoreBLevels[8])
			{
				Variables.scoreBLevels[8] = Variables.tempScore;
			}
			
			Variables.CheckHighScore();
			Application.LoadLevel(Application.loadedLevel + 1);
		}
		else
		{
			Application.LoadLevel("LevelFail");			
		}
	}
}
