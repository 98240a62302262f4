using UnityEngine;

public class PublicOptimizer1 : MonoBehaviour 
{
	public GameObject first;
	public GameObject second1;
	public GameObject second2;
	public GameObject third1;
	public GameObject third2;


	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other)
	{
		
		
		second1.SetActive(true);
		second2.SetActive(true);
		
	}
}
