/*
 * Right-hand counterpart of the halo collection. A RightHalo credits DonorScriptCS and plays audio
 * source 0, a SuperDonorRight credits SuperDonorScript and plays audio source 1. Each hit hides
 * the halo, plays the right exit animation and starts a one-second light flash.
 */
using UnityEngine;

public class Phase1_BelvitoRightHand : MonoBehaviour {
	
	public GameObject BelvitoBody;
	public GameObject Light;
	AudioSource Collection;
	AudioSource BigCollection;
	private bool LightOn;
	private float LightTimer;
	
	// Use this for initialization
	void Start () {
		AudioSource[] sounds = GetComponents<AudioSource>();
		Collection = sounds[0];
		BigCollection = sounds[1];
	}
	
	// Update is called once per frame
	void Update () {
		if(LightOn)
		{
			// Half a second after a hit the light range halves; after a full second the light is
			// hidden and its range is restored to 1, so the next flash starts at full size.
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
		if( col.gameObject.tag == "RightHalo" )
		{
			col.transform.parent.gameObject.GetComponent<DonorScriptCS>().AddMoney();
			col.gameObject.SetActive(false);
			BelvitoBody.GetComponent<Animator>().Play("Collect From Truck Right High Alternative Exit");
			Collection.Play();
			Light.SetActive(true);
			LightOn = true;
			LightTimer = Time.time;
		}
		if( col.gameObject.tag == "SuperDonorRight" )
		{
			col.transform.parent.gameObject.GetComponent<SuperDonorScript>().AddMoney();
			col.gameObject.SetActive(false);
			BelvitoBody.GetComponent<Animator>().Play("Collect From Truck Right High Alternative Exit");
			BigCollection.Play();
			Light.SetActive(true);
			LightOn = true;
			LightTimer = Time.time;
		}
	}
}
