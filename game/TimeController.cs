/*
 * The level clock. Counts down from timeLimit while the player has control, never below 00:00,
 * shows it on clockText and keeps Variables.tempTime. Others read mins and secs for the time bonus.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeController : MonoBehaviour {

	public float timeLimit; // seconds
	public Text clockText;

	public static float mins, secs;

	private float timeLeft;

	void Start () {
		timeLeft = timeLimit;
		show();
	}

	void Update () {
		if (Variables.giveControlsToPlayer) {
			timeLeft -= Time.deltaTime;
			if (timeLeft < 0) {
				timeLeft = 0;
			}
		}
		show();
	}

	private void show () {
		mins = Mathf.Floor(timeLeft / 60);
		secs = Mathf.Floor(timeLeft % 60);
		Variables.tempTime = string.Format("{0:00}:{1:00}", mins, secs);
		clockText.text = Variables.tempTime;
	}
}
