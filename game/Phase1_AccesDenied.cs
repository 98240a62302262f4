using UnityEngine;

public class Phase1_AccesDenied : MonoBehaviour {
	
	public GameObject Truck;
	private Vector3 TruckPosition;
	private bool TruckHit;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider Object)
	{
	}
}
