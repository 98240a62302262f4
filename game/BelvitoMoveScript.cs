/*
 * Walks this character forward until it collides with AnimationCollider. The collision stops it,
 * switches off its animator and plays the back camera's turn. Five seconds later Update moves it
 * to BelvitoTruckPosition, turns it 90 degrees left and plays Idle. Trigger volumes swap the active
 * cameras, and all state is shared through Variables flags that Start resets.
 */
using UnityEngine;

public class BelvitoMoveScript : MonoBehaviour
{

    public GameObject AnimationCollider;
    public GameObject CameraSetCollider;
    public GameObject CameraChangeCollider;
    public GameObject BelvitoCameraBack;
    public GameObject BelvitoCameraFront;
    public GameObject BelvitoCameraTruck;
    public GameObject BelvitoTruckPosition;
    // Use this for initialization
    void Start()
    {
        Variables.BelvitoSit = false;
        Variables.BelvitoOn = false;
        Variables.BelvitoCamSet = false;
        Variables.BelvitoSpeed = 0.2f;
    }

    // Update is called once per frame
    void Update()
    {
        if (!Variables.BelvitoOn)
        {
            // Steps forward along local z by BelvitoSpeed each frame until the collision sets BelvitoOn.
            transform.Translate(0f, 0f, Variables.BelvitoSpeed);
        }
        else
        {
            // Waits five seconds after BelvitoOnTime; clearing BelvitoSit makes the repositioning run
            // only once.
            if (Time.time > Variables.BelvitoOnTime + 5 && Variables.BelvitoSit)
            {
                Variables.BelvitoSit = false;
                Vector3 pos = BelvitoTruckPosition.transform.position;
                this.transform.position = pos;
                this.transform.Rotate(0, -90, 0);
                GetComponent<Animator>().enabled = true;
                GetComponent<Animator>().Play("Idle");
                Variables.BelvitoCamSet = true;
            }
        }
    }

    void OnCollisionEnter(Collision Body)
    {
        if (Body.gameObject == AnimationCollider)
        {
            BubbleMessageController.showMessage("City of light has donated generously");
            BubbleMessageController.showMessage("Let's continue our journey to other cities");
            GetComponent<Animator>().enabled = false;
            Variables.BelvitoOnTime = Time.time;
            Variables.BelvitoOn = true;
            Variables.BelvitoSit = true;
            Variables.BelvitoSpeed = 0;
            BelvitoCameraBack.GetComponent<Animator>().enabled = true;
            BelvitoCameraBack.GetComponent<Animator>().Play("CameraTurnBack");
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Compares the entering collider with each marker's Collider component.
        if (other == CameraSetCollider.GetComponent<Collider>())
        {
            BelvitoCameraBack.SetActive(false);
            BelvitoCameraTruck.SetActive(true);
            Variables.BelvitoCamSet = true;
        }
        if (other == CameraChangeCollider.GetComponent<Collider>())
        {
            BelvitoCameraFront.SetActive(false);
            BelvitoCameraBack.SetActive(true);
        }
    }
}
