using UnityEngine;

//_crane
public class GameControllerP3S2 : MonoBehaviour
{
    void Start()
    {
        BubbleMessageController.showMessage(Constants.messages[26]);
    }

    // Update is called once per frame
    void Update()
    {

    }

}
