/*
 * Opens a crane scene by withholding player control, then waiting for the truck animation to
 * finish. It then switches to the fork camera, enables the equipment and shows two messages.
 */
using UnityEngine;
using System.Collections;

//_Crane
public class GameControllerP3S1 : MonoBehaviour
{
    public GameObject truckWrapper;
    public GameObject forkCam;
    public GameObject truckCam;
    public GameObject equip;
    private bool truckAnimOver;

    void Start()
    {
        Application.targetFrameRate = 30;
        Variables.CurrentLevel = Application.loadedLevel;
        Variables.phase1Over = true;
        Variables.giveControlsToPlayer = false;
    }

    // Update is called once per frame
    void Update()
    {
        // truckAnimOver makes the switch happen once, on the first frame the animator is in
        // AnimationOver.
        if (!truckAnimOver)
        {
            if (truckWrapper.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("AnimationOver"))
            {
                truckAnimOver = true;
                forkCam.SetActive(true);
                truckCam.SetActive(false);
                equip.SetActive(true);
                BubbleMessageController.showMessage(Constants.messages[23]);
                BubbleMessageController.showMessage(Constants.messages[24]);
            }
        }
    }

}
