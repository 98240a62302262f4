/*
 * Makes every button under the assigned canvases play this object's AudioSource when clicked.
 */
using UnityEngine;

using UnityEngine.UI;

public class ClickSound : MonoBehaviour {
    private Button[] btn;
    public GameObject[] canvases;
    GameObject[] childObj;

    AudioSource aud;
    
    // Use this for initialization
    void Awake () {
        aud = gameObject.GetComponent<AudioSource>();

        foreach (GameObject canvas in canvases){

            // Only buttons present at Awake are found, so later ones stay silent.
            btn = canvas.GetComponentsInChildren<Button>();
                
                foreach (Button button in btn)
                {
                    button.onClick.AddListener(() =>
                    {
                        PlaySound();
                    });
                }
        }
    }


    void PlaySound () {
        aud.Play();
	}
}
