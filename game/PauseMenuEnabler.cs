/*
 * Pause and resume handlers for menu buttons. Pausing freezes scaled time, takes controls away,
 * swaps the HUD canvas for the pause canvas and mutes the listener; resuming undoes each of those
 * steps.
 */
using UnityEngine;

public class PauseMenuEnabler : MonoBehaviour {

	Canvas pauseMenu;
	Canvas hudCanvas;
	float pastVolume;

	void Start () {
		Destroy(GameObject.Find("StatsPanel").gameObject);
	}	
	
	//Allows user to pause game
	public void PauseButton()
	{
		Time.timeScale = 0;
		Variables.giveControlsToPlayer = false;

		GameObject.Find("HUDCanvas").gameObject.GetComponent<Canvas>().enabled = false;
		GameObject.Find("PauseMenuCanvas").gameObject.GetComponent<Canvas>().enabled = true;

		// The volume is saved so that ResumeButton can restore it, which means a pause must come
		// before a resume.
		pastVolume = AudioListener.volume;
		AudioListener.volume = 0f;
	}

	//Resumes game play
	public void ResumeButton()
	{
		Time.timeScale = 1;
		Variables.giveControlsToPlayer = true;

		GameObject.Find("HUDCanvas").gameObject.GetComponent<Canvas>().enabled = true;
		GameObject.Find("PauseMenuCanvas").gameObject.GetComponent<Canvas>().enabled = false;

		AudioListener.volume = pastVolume;
	}

	public void HomeButton()
	{
		Application.LoadLevel(0);
	}
}
