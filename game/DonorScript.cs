/*
 * On trigger entry, unless justin's base layer is in the CollectL state, this hides thelight and
 * plays a collect animation. When the entering collider is tagged pickup_truck, it also shifts
 * this object 0.1 down world x.
 */
using UnityEngine;

[System.Serializable]
public class DonorScript : MonoBehaviour {
	public GameObject thelight;
	public GameObject justin;

	public void  Start (){
	}

	public void  Update (){
	}

	public void  OnTriggerStay ( Collider col  ){
	}

	public void  OnTriggerEnter ( Collider col  ){
		if (!justin.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CollectL")) {
			thelight.SetActive(false);
			justin.transform.GetComponent<Animator>().Play("Collect From Truck Left Level Alternative ");
			if (col.gameObject.tag == "pickup_truck") {
				var newPosition = transform.position;
				newPosition.x -= 0.1f;
				transform.position = newPosition;
			}
		}
	}
}
