/*
 * The bushes scene's controller. MissionP2S2 sets bushesScene on reaching the construction site and
 * Variables.scene to 2 once every bush is cleared; when the player has dismissed that message, the
 * level ends as GameControllerP2S5.loadLevel does, without a time bonus or a best score of its own.
 */
using UnityEngine;
using System.Collections;

public class GameControllerP2S1 : MonoBehaviour {

	public static bool bushesScene;

	bool levelUp;

	void Start () {
		Application.targetFrameRate=30;
		Variables.CurrentLevel = Application.loadedLevel;
		Variables.phase1Over=true;
		bushesScene = false;
		Variables.scene = 0;
	}

	void Update(){
		if(!levelUp && bushesScene && Variables.scene == 2 && Variables.giveControlsToPlayer){
			levelUp = true;
			StartCoroutine(loadLevel());
		}
	}

	// Also ends the road scene (GameControllerP2S10).
	public static IEnumerator loadLevel(){
		yield return new WaitForSeconds(3);
		WaitScript.showWait();
		Variables.CurrentLevel += 1;
		if(Variables.CurrentLevel>Variables.Total_Levels_Played){
			Variables.Total_Levels_Played=Variables.CurrentLevel;
		}
		Variables.CheckHighScore();
		Application.LoadLevel(Application.loadedLevel+1);
	}
}
