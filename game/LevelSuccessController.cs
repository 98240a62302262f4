/*
 * Runs when a level is won: it advances CurrentLevel, raises the furthest level reached, checks
 * the high score and shows the stored results. LoadLevel then picks the next scene from the
 * already advanced level number.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSuccessController : MonoBehaviour {

	public GameObject moneyPanel, scorePanel, timePanel;
	public Text money, time, score;

	public GoogleAnalyticsV3 ga;

	// Use this for initialization
	void Start () {
		ga.LogScreen("Level Success "+Variables.CurrentLevel);	

		// This runs before LoadLevel, so LoadLevel's checks test the next level: winning level 12
		// makes it 13, which loads Phase1_Complete.
		Variables.CurrentLevel += 1;

		if(Variables.CurrentLevel > Variables.Total_Levels_Played){
			Variables.Total_Levels_Played = Variables.CurrentLevel;
		}

		Variables.CheckHighScore();

		money.text = Variables.tempMoney.ToString()+" Million";
		time.text = Variables.tempTime;
		score.text = Variables.tempScore.ToString();

		if(Variables.CurrentLevel > 29){
			Destroy(moneyPanel);
			Destroy(scorePanel);
			Destroy(timePanel);
		}	
	}
	
	public void LoadLevel(){
		WaitScript.showWait();
		if(Variables.CurrentLevel == 13){
			Application.LoadLevel("Phase1_Complete");	
		}else if(Variables.CurrentLevel == 30 || Variables.CurrentLevel == 31 || Variables.CurrentLevel == 33){
			Application.LoadLevel("DonatedYet");	
		}
		
		
		else{
			Application.LoadLevel(Variables.CurrentLevel);
		}
	}
	
	public void MainMenuLevel(){
		WaitScript.showWait();
		Application.LoadLevel(0);
	}
}
