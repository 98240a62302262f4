/*
 * Pauses and resumes city gameplay from UI buttons and returns to the main menu. Pausing sets the
 * Belvito object's paused flag, stops scaled time, swaps the HUD canvas for the pause canvas and
 * shows current money; resuming reverses each step except the money text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CityPauseResume : MonoBehaviour {
    GameObject belvito;
	// Use this for initialization
	void Start () {

        // Cached once here, so the button handlers rely on Start having run first.
        belvito = GameObject.Find("Belvito");
        
    }
	
	// Update is called once per frame
	void Update () {
    }

    public void goHome()
    {
         Application.LoadLevel ("MainMenu");

    }

    public void PauseButton()
    {
        BelvitoQuettaScript belvitoScript = belvito.GetComponent<BelvitoQuettaScript>();
        belvitoScript.paused = true;
        // With scale zero, time-scaled movement and physics stop until ResumeButton sets it back
        // to one.
        Time.timeScale = 0;
        GameObject.Find("HUDCanvas 1").gameObject.GetComponent<Canvas>().enabled = false;
        GameObject.Find("PauseMenuCanvas").gameObject.GetComponent<Canvas>().enabled = true;
        // A tempMoney of 12 displays "Rs. 12 Million".
        GameObject.Find("StatsPanel").gameObject.transform.FindChild("MoneyText").gameObject.GetComponent<Text>().text = "Rs. " + Variables.tempMoney.ToString() + " Million";

    }

    public void ResumeButton()
    {
        BelvitoQuettaScript belvitoScript = belvito.GetComponent<BelvitoQuettaScript>();
        belvitoScript.paused = false;
        Time.timeScale = 1;
        GameObject.Find("HUDCanvas 1").gameObject.GetComponent<Canvas>().enabled = true;
        GameObject.Find("PauseMenuCanvas").gameObject.GetComponent<Canvas>().enabled = false;

    }

    
}
