/*
 * The road scene's controller. MissionP2S10 sets buildRoads once every arrow is reached; the level
 * then ends as GameControllerP2S5.loadLevel does, without a time bonus or a best score of its own.
 */
using UnityEngine;
using System.Collections;

public class GameControllerP2S10 : MonoBehaviour {

	public static bool buildRoads;

	bool levelUp;

	void Start () {
		Application.targetFrameRate=30;
		Variables.CurrentLevel = Application.loadedLevel;
		Variables.phase1Over=true;
		buildRoads = false;
	}

	void Update(){
		if(!levelUp && buildRoads){
			levelUp = true;
			StartCoroutine(loadLevel());
		}
	}

	IEnumerator loadLevel(){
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
