/*
 * Handles this object's triggers for reaching the construction site, clearing bushes and starting
 * traffic, and takes score away on collisions. Its AudioSources are used by index: 0 on
 * collisions, 1 for each bush and 2 at each mission step.
 */
using UnityEngine;

public class MissionP2S2 : MonoBehaviour {
	
	public GameObject Cam;
	public GameObject[] bushes;
	AudioSource[] aud;
	int bushCount;
	
	// Use this for initialization
	void Start () {
		aud = gameObject.GetComponents<AudioSource>();
	}

	void OnTriggerEnter(Collider col) {
		
		if(col.tag == "ConstructionSite"){
			aud[2].Play();
			Cam.GetComponents<AudioSource>()[0].Stop();
			Cam.GetComponents<AudioSource>()[1].Stop();
			BubbleMessageController.showMessage(Constants.messages[1]);
			// Untagging the site stops it from firing again.
			col.tag = "Untagged";
			
			Transform[] trans = GetComponentsInChildren<Transform>();
			foreach(Transform t in trans){
				if(t.tag == "Arrow")
					t.gameObject.SetActive(false);
			}
			
			GameControllerP2S1.bushesScene = true;	
		}
		
		if(col.gameObject.tag == "Bushes"){
			aud[1].Play();
			Destroy(col.gameObject);
			Variables.tempScore += 10;
			bushCount++;
			// Runs once, after every bush in the array has been destroyed.
			if(bushCount == bushes.Length){
				Variables.scene = 2;
				aud[2].Play();
				Cam.GetComponents<AudioSource>()[0].Stop();
				Cam.GetComponents<AudioSource>()[1].Stop();
				BubbleMessageController.showMessage(Constants.messages[2]);
			}
		}

		if(col.gameObject.tag == "MoveTraffic"){
			TrafficMovementP2S1.move = true;
		}
	}

	void OnCollisionEnter(Collision col) {
		// Score is deducted only while no collision sound is playing, so lasting contact loses
		// score once per length of that sound.
		if(!aud[0].isPlaying && Variables.giveControlsToPlayer){
			Variables.tempScore -= Constants.collisionScoreDeductionPhase2;
			aud[0].Play();
		}
	}

	void OnCollisionStay(Collision col) {
		if(!aud[0].isPlaying && Variables.giveControlsToPlayer){
			Variables.tempScore -= Constants.collisionScoreDeductionPhase2;
			aud[0].Play();
		}
	}
}
