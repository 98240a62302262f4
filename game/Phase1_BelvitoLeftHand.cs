/*
 * Handles the left hand's contact with donor halos. Each hit credits the donor, hides the halo so
 * it cannot be hit again, plays the exit collect animation and a sound, and flashes a light that
 * Update first shrinks and then switches off.
 */
using UnityEngine;

public class Phase1_BelvitoLeftHand : MonoBehaviour {
	
	public GameObject BelvitoBody;
	public GameObject Light;
	private Vector3 temp;
	private Quaternion tempr;
	private bool LightOn;
	private float LightTimer;
	
	AudioSource Collection;
	AudioSource BigCollection;
	
	// Use this for initialization
	void Start () {
		AudioSource[] sounds = GetComponents<AudioSource>();
		
		temp = BelvitoBody.transform.localPosition;
		tempr = BelvitoBody.transform.localRotation;
		
		Collection = sounds[0];
		BigCollection = sounds[1];
	}
	
	void Update ()
	{		
		// From level 2 onward, the body is pinned each frame to the local pose cached in Start.
		if( Variables.CurrentLevel > 1)
		{
			BelvitoBody.transform.localPosition = temp;
			BelvitoBody.transform.localRotation = tempr;
		}
		
		if(LightOn)
		{
			// With LightTimer at 10, the range drops to 0.5 after 10.5, and after 11 the light
			// turns off with its range reset to 1 for the next flash.
			if(Time.time > LightTimer + 0.5f)
			{
				Light.GetComponent<Light>().range = 0.5f;
			}
			if(Time.time > LightTimer + 1.0f)
			{
				Light.SetActive(false);
				Light.GetComponent<Light>().range = 1.0f;
			}
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		if( col.gameObject.tag == "LeftHalo" )
		{
			col.transform.parent.gameObject.GetComponent<DonorScriptCS>().AddMoney();
			col.gameObject.SetActive(false);
			BelvitoBody.GetComponent<Animator>().Play("Collect From Truck Left Level Alternative Exit");
			Collection.Play();
			Light.SetActive(true);
			LightOn = true;
			LightTimer = Time.time;
		}
		if( col.gameObject.tag == "SuperDonorLeft" )
		{
			col.transform.parent.gameObject.GetComponent<SuperDonorScript>().AddMoney();
			col.gameObject.SetActive(false);
			BelvitoBody.GetComponent<Animator>().Play("Collect From Truck Left Level Alternative Exit");
			BigCollection.Play();
			Light.SetActive(true);
			LightOn = true;
			LightTimer = Time.time;
		}
	}
}
