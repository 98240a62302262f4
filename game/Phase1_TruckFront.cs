/*
 * Drives the reach animation from the truck's front trigger. Entering a donor zone starts the left
 * or right reach, and leaving while that reach is still playing switches to its exit. Reaches
 * therefore end the same way whether the hand scripts play the exit on collection or this script
 * plays it on passing by.
 */
using UnityEngine;

public class Phase1_TruckFront : MonoBehaviour {
	
	public GameObject BelvitoBody;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider col)
	{
		if( col.gameObject.tag == "DonorsLeft" || col.gameObject.tag == "SuperDonorLeft")
		{
			// CollectCount is shared, so the tilt hint shows only on the first donor zone until
			// something resets the count.
			if(Variables.CollectCount == 0)
			{
				BubbleMessageController.showMessage("Tilt your device towards donor to collect.");
				Variables.CollectCount++;
			}			
			// A body that is already in the CollectL state is not restarted.
			if(!(BelvitoBody.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CollectL")))
			{
				BelvitoBody.transform.GetComponent<Animator>().Play("Collect From Truck Left Level Alternative");
			}
		}
		else if( col.gameObject.tag == "DonorsRight" || col.gameObject.tag == "SuperDonorRight" )
		{
			if(Variables.CollectCount == 0)
			{
				BubbleMessageController.showMessage("Tilt your device towards donor to collect.");
				Variables.CollectCount++;
			}		
			if(!(BelvitoBody.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CollectL")))
			{
				BelvitoBody.transform.GetComponent<Animator>().Play("Collect From Truck Right High Alternative");
			}
		}
	}
	
	void OnTriggerExit()
	{
		if(BelvitoBody.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Collect From Truck Right High Alternative"))
		{
			BelvitoBody.transform.GetComponent<Animator>().Play("Collect From Truck Right High Alternative Exit");
		}
		if(BelvitoBody.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Collect From Truck Left Level Alternative"))
		{
			BelvitoBody.transform.GetComponent<Animator>().Play("Collect From Truck Left Level Alternative Exit");
		}
	}
}
