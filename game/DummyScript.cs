using UnityEngine;

public class DummyScript : MonoBehaviour {

    private GameObject belvito;

	// Use this for initialization
	void Start () {

        belvito = GameObject.Find("Belvito");
    }
	
	// Update is called once per frame
	void Update () {
        if (Vector3.Distance(transform.position, belvito.transform.position) < QuettaData.dummydistance){
            Destroy(transform.gameObject);
        }
    }
}
