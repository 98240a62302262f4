/*
 * Hides each Arrow the player touches and, once all five are reached, sets
 * GameControllerP2S10.buildRoads.
 */
using UnityEngine;

public class MissionP2S10 : MonoBehaviour {

	int reachedArrows = 0, totalArrows = 5;

	void OnTriggerEnter(Collider col) {
		
		if(col.tag == "Arrow"){
			col.gameObject.SetActive(false);
			reachedArrows++;
			if(reachedArrows == totalArrows){
				GameControllerP2S10.buildRoads = true;
			}
		}
	}
}
