/*
 * Shows the failed level's stored money, time and score, and either retries the same level or
 * loads scene 0 behind the wait overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFailController : MonoBehaviour {

	public GameObject moneyPanel;
	public Text money, time, score;
	public GoogleAnalyticsV3 ga;

	// Use this for initialization
	void Start () {
		ga.LogScreen("Level Fail "+Variables.CurrentLevel);
		money.text = Variables.tempMoney.ToString();
		time.text = Variables.tempTime.ToString();
		score.text = Variables.tempScore.ToString();

		// After phase 1 the money panel is removed.
		if(Variables.phase1Over){
			  Destroy(moneyPanel);
		}
	}

	public void LoadLevel(){
		WaitScript.showWait();
		Application.LoadLevel(Variables.CurrentLevel);
	}

	public void MainMenuLevel(){
		WaitScript.showWait();
		Application.LoadLevel(0);
	}
}
