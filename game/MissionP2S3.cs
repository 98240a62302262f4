/*
 * Stops driving and opens the build canvas when the vehicle reaches an Arrow trigger, and deducts
 * points for collisions while the player drives. The audio sources are used by component order: 0
 * for crashes, 1 for arrival.
 */
using UnityEngine;

public class MissionP2S3 : MonoBehaviour {
	
	public GameObject buildCanvas;
	AudioSource[] aud;
	
	// Use this for initialization
	void Start () {
		aud = gameObject.GetComponents<AudioSource>();
	}
	
	//Shows the build canvas when the arrow marker is reached
	void OnTriggerEnter (Collider col)
	{		
		if (col.tag == "Arrow") 
		{			
			aud[1].Play();
			Variables.giveControlsToPlayer = false;
			buildCanvas.SetActive(true);
			col.gameObject.SetActive(false);
		}
	}
	
	void OnCollisionEnter(Collision col)
	{
		// The crash clip also works as a cooldown: there is no deduction while it plays, so
		// continuous contact costs points once per playback.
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
}
