/*
 * Runs a forklift stage. Touching an EquipmentBox with no box held parents the box to the vehicle,
 * turns the vehicle 180 degrees, raises the fork and shows the Arrow marker; entering the Arrow
 * trigger undoes those steps and drops the box. Dropped boxes are retagged FalsePlane, so later
 * contact with them costs no points. After six pick-ups, touching the EquipmentBoxBig completes
 * the stage through loadLevel. Audio sources are used by component order: 0 for crashes, 1 for
 * pick-up and drop, 2 for completion.
 */
using UnityEngine;
using System.Collections;

public class MissionP3S1 : MonoBehaviour {
	
	public GameObject arrow, forkonly;
	GameObject currentBox;
	bool hasAbox;
	int boxNum;
	AudioSource[] aud;
	
	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 30;
		Variables.CurrentLevel = Application.loadedLevel;
		Variables.phase1Over = true;
		aud = gameObject.GetComponents<AudioSource>();
	}
	
	void OnCollisionEnter (Collision col)
	{
		if(!hasAbox)
		{
			if(col.gameObject.tag == "EquipmentBox")
			{
				if(!aud[1].isPlaying)
				{
					aud[1].Play();
				}
				arrow.SetActive(true);
				// Parenting makes the box ride with the vehicle, and the previous box, already
				// dropped, is hidden before currentBox is replaced.
				col.gameObject.transform.parent = gameObject.transform;				
				if(currentBox != null)
				{
					currentBox.SetActive(false);
				}
				currentBox = col.gameObject;
				hasAbox = true;
				boxNum++;
				Vector3 temp;
				// All three components are overwritten, so the box's world position does not
				// matter and it ends at local (-0.6, 0.5, 1.6).
				temp = currentBox.transform.position;
				temp.y = 0.5f;
				temp.x = -0.6f;
				temp.z = 1.6f;
				currentBox.transform.localPosition = temp;
				temp = gameObject.transform.eulerAngles;
				temp.y += 180;
				gameObject.transform.eulerAngles = temp;
				temp = forkonly.transform.position;
				temp.y++;
				forkonly.transform.position = temp;
				Variables.truckSpeed = 0f;
			}
			else if (col.gameObject.tag == "EquipmentBoxBig")
			{
				// This works only when boxNum is exactly 6, so with any other count this contact
				// does nothing.
				if(boxNum == 6)
				{
					if(!aud[2].isPlaying)
					{
						aud[2].Play();
					}					
					BubbleMessageController.showMessage(Constants.messages[25]);
					StartCoroutine(loadLevel(1));
				}
			}
			else if(!aud[0].isPlaying && Variables.giveControlsToPlayer && col.gameObject.tag != "FalsePlane")
			{			
				Variables.tempScore -= Constants.collisionScoreDeductionPhase2;
				aud[0].Play();
			}
		}		
	}
	
	void OnTriggerEnter (Collider col)
	{
		if(col.tag == "Arrow")
		{
			if(!aud[1].isPlaying)
			{
				aud[1].Play();
			}			
			arrow.SetActive(false);			
			currentBox.transform.parent = null;
			currentBox.tag = "FalsePlane";
			hasAbox = false;
			Vector3 temp;		
			temp = currentBox.transform.position;
			// Lowers the box by one unit, and then the fork by one, mirroring the raise on
			// pick-up.
			temp.y = temp.y - 1f;
			currentBox.transform.position = temp;
			
			temp = forkonly.transform.position;
			temp.y--;
			forkonly.transform.position = temp;
			temp = gameObject.transform.eulerAngles;
			temp.y += 180;
			gameObject.transform.eulerAngles = temp;
			Variables.truckSpeed = 0f;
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
			Variables.tempScore += (int)TimeController.mins*20 + (int)TimeController.secs*10;
			
			if(Variables.tempScore > Variables.scoreELevels[0])
			{
				Variables.scoreELevels[0] = Variables.tempScore;
			}			
			WaitScript.showWait();
			Variables.CurrentLevel++;
			if( Variables.CurrentLevel > Variables.Total_Levels_Played)
			{
				Variables.Total_Levels_Played = Variables.CurrentLevel;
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
