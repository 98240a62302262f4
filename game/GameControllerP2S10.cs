/*
 * The road scene's controller. MissionP2S10 sets buildRoads once every arrow is reached; the level
 * then ends as the bushes scene's does (GameControllerP2S1.loadLevel).
 */
using UnityEngine;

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
			StartCoroutine(GameControllerP2S1.loadLevel());
		}
	}
}
