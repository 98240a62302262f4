/*
 * Keeps this object turned to face the belvito object every frame.
 */
using UnityEngine;

public class KarachiAudienceScript : MonoBehaviour
{
    public GameObject belvito;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(belvito.transform);
    }
}
