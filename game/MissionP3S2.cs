/*
 * Runs a two-vehicle forklift stage. The first Arrow trigger hands driving from the small forklift
 * to the big one by swapping which BulldozerDriveController is enabled, switches cameras and
 * destroys the BigEquipmentObstacle. Every later Arrow trigger drops the carried EquipmentBoxBig,
 * undoing the pick-up steps. When the fourth box is dropped, the stage is scored and the next
 * scene loads after three seconds. Audio sources are used by component order: 0 for crashes, 1 for
 * pick-up and drop, 2 for completion.
 */
using UnityEngine;
using System.Collections;

public class MissionP3S2 : MonoBehaviour {
	
	public GameObject bigFork, smallFork, arrowLifter, arrow, forkonly, smallCam, bigCam;
	GameObject currentBox;
	bool hasAbox;
	int boxNum;
	AudioSource[] aud;
	GameObject obstacle;
	/// <summary>
	/// Because this is static it outlives the scene, so Start resets it and a replayed stage begins
	/// with the small forklift.
	/// </summary>
	static bool bigLifter = false;
	
	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 30;
		Variables.CurrentLevel = Application.loadedLevel;
		Variables.phase1Over = true;
		aud = gameObject.GetComponents<AudioSource>();
		// The obstacle is looked up by name once, and the handover in the trigger handler destroys
		// it.
		obstacle = GameObject.Find("BigEquipmentObstacle").gameObject;
		bigLifter = false;
	}
	
	void OnCollisionEnter (Collision col)
	{
		if(!hasAbox)
		{
			if(col.gameObject.tag == "EquipmentBoxBig")
			{
				if(!aud[1].isPlaying)
				{
					aud[1].Play();
				}
				arrow.SetActive(true);
				col.gameObject.transform.parent = gameObject.transform;				
				if(currentBox != null)
				{
					currentBox.SetActive(false);
				}
				currentBox = col.gameObject;
				hasAbox = true;
				boxNum++;
				Vector3 temp;
				temp = currentBox.transform.position;
				temp.y = 0.5f;
				temp.x = -0.6f;
				temp.z = 1.6f;
				// Only the constants matter: the box sits at local (-0.6, 0.5, 1.6) on the vehicle
				// wherever it was before.
				currentBox.transform.localPosition = temp;
				temp = gameObject.transform.eulerAngles;
				temp.y += 180;
				gameObject.transform.eulerAngles = temp;
				temp = forkonly.transform.position;
				temp.y++;
				forkonly.transform.position = temp;
				Variables.truckSpeed = 0f;
			}
		}		
		// This runs whether or not a box is carried, and the big box itself is excluded, so
		// picking it up never costs points.
		if(col.gameObject.tag != "EquipmentBoxBig" && !aud[0].isPlaying && Variables.giveControlsToPlayer && col.gameObject.tag != "FalsePlane")
		{			
			Variables.tempScore -= Constants.collisionScoreDeductionPhase2;
			aud[0].Play();
		}		
	}
	
	void Update()
	{
	}
	
	void OnTriggerEnter (Collider col)
	{
		if(!bigLifter)
		{
			if(col.tag == "Arrow")
			{
				if(!aud[1].isPlaying)
				{
					aud[1].Play();
				}
				// The handover hides arrowLifter, while the drop marker arrow is shown separately
				// on each pick-up.
				arrowLifter.SetActive(false);
				smallFork.GetComponent<BulldozerDriveController>().enabled = false;
				bigFork.GetComponent<BulldozerDriveController>().enabled = true;
				BubbleMessageController.showMessage(Constants.messages[27]);
				bigLifter = true;
				smallCam.SetActive(false);
				bigCam.SetActive(true);
				Destroy(obstacle);
			}		
		}
		else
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
				temp.y = temp.y - 1f;
				currentBox.transform.position = temp;
				
				temp = forkonly.transform.position;
				temp.y--;
				forkonly.transform.position = temp;
				temp = gameObject.transform.eulerAngles;
				temp.y += 180;
				gameObject.transform.eulerAngles = temp;
				Variables.truckSpeed = 0f;
				
				// boxNum counts pick-ups, so the fourth drop ends the stage.
				if(boxNum == 4)
				{
					if(!aud[2].isPlaying)
					{
						aud[2].Play();
					}					
					StartCoroutine(loadLevel(1));
				}
			}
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
			
			if(Variables.tempScore > Variables.scoreELevels[1])
			{
				Variables.scoreELevels[1] = Variables.tempScore;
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
