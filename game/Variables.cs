/*
 * Shared game state kept in static fields, so every script can read and set it. SaveStats and
 * LoadStats keep the player's progress in PlayerPrefs; CheckHighScore adds up the best scores of
 * all levels, keeps the total when it beats the high score, then saves.
 */
using UnityEngine;

public static class Variables {

	/// <summary>
	/// BubbleMessageController sets this false while messages wait and true once all are dismissed.
	/// TimeController's countdown and BulldozerDriveController's driving run only while it is true.
	/// </summary>
	public static bool giveControlsToPlayer = true;
	public static int CurrentLevel;
	public static int Total_Levels_Played;
	public static int PlayCount;
	public static bool phase1Over;
	public static bool levelFailed;
	public static int tempScore;
	public static int tempMoney; // millions
	public static string tempTime = "00:00";
	public static int scene;
	public static int CollectCount;
	public static float truckSpeed;
	public static float truckHeight;
	public static int LevelMoney; // rupees
	public static float LevelTimer;
	public static float LevelOnTime;
	public static string playerName = "";
	public static float AccelerometerValue = 1;
	public static bool AcceleratorClickCheck;
	public static bool LeftClickCheck;
	public static bool RightClickCheck;
	public static bool BelvitoSit;
	public static bool BelvitoOn;
	public static bool BelvitoCamSet;
	public static float BelvitoSpeed;
	public static float BelvitoOnTime;
	/// <summary>
	/// Per-level best scores in 21 + 18 + 2 = 41 slots. SaveStats and LoadStats build one
	/// PlayerPrefs key per slot from the array name and index, such as scoreBLevels10, so the array
	/// lengths decide which keys are written and read.
	/// </summary>
	public static int[] scoreFLevels = new int[21];
	public static int[] scoreBLevels = new int[18];
	public static int[] scoreELevels = new int[2];

	/// <summary>
	/// Changes only in LoadStats and CheckHighScore, and is stored under the HighScore key.
	/// </summary>
	private static int highScore;

	public static void SaveStats () {
		PlayerPrefs.SetInt("PlayCount", PlayCount);
		PlayerPrefs.SetInt("CurrentLevel", CurrentLevel);
		PlayerPrefs.SetInt("Total_Levels_Played", Total_Levels_Played);
		PlayerPrefs.SetFloat("truckHeight", truckHeight);
		PlayerPrefs.SetInt("LevelMoney", LevelMoney);
		for (int i = 0; i < scoreFLevels.Length; i++) {
			PlayerPrefs.SetInt("scoreFLevels" + i, scoreFLevels[i]);
		}
		for (int i = 0; i < scoreBLevels.Length; i++) {
			PlayerPrefs.SetInt("scoreBLevels" + i, scoreBLevels[i]);
		}
		for (int i = 0; i < scoreELevels.Length; i++) {
			PlayerPrefs.SetInt("scoreELevels" + i, scoreELevels[i]);
		}
		PlayerPrefs.SetInt("HighScore", highScore);
	}

	/// <summary>
	/// Any key not yet saved reads as 0 (0f for truckHeight), so a first run starts from zeros.
	/// </summary>
	public static void LoadStats () {
		PlayCount = PlayerPrefs.GetInt("PlayCount", 0);
		CurrentLevel = PlayerPrefs.GetInt("CurrentLevel", 0);
		Total_Levels_Played = PlayerPrefs.GetInt("Total_Levels_Played", 0);
		truckHeight = PlayerPrefs.GetFloat("truckHeight", 0f);
		LevelMoney = PlayerPrefs.GetInt("LevelMoney", 0);
		for (int i = 0; i < scoreFLevels.Length; i++) {
			scoreFLevels[i] = PlayerPrefs.GetInt("scoreFLevels" + i, 0);
		}
		for (int i = 0; i < scoreBLevels.Length; i++) {
			scoreBLevels[i] = PlayerPrefs.GetInt("scoreBLevels" + i, 0);
		}
		for (int i = 0; i < scoreELevels.Length; i++) {
			scoreELevels[i] = PlayerPrefs.GetInt("scoreELevels" + i, 0);
		}
		highScore = PlayerPrefs.GetInt("HighScore", 0);
	}

	/// <summary>
	/// Sums all 41 slots and keeps the sum only if it beats highScore, so the high score never
	/// falls. For example, slots totalling 350 raise a high score of 300 to 350 but leave 400
	/// unchanged. SaveStats runs either way.
	/// </summary>
	public static void CheckHighScore () {
		int total = 0;
		for (int i = 0; i < scoreFLevels.Length; i++) {
			total += scoreFLevels[i];
		}
		for (int i = 0; i < scoreBLevels.Length; i++) {
			total += scoreBLevels[i];
		}
		for (int i = 0; i < scoreELevels.Length; i++) {
			total += scoreELevels[i];
		}
		if (total > highScore) {
			highScore = total;
		}
		SaveStats();
	}
}
