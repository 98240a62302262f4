using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BetweenLevelsTests
{
	/// <summary>The results scene after a won or failed level; nothing saved and no progress yet.</summary>
	static MonoBehaviour Results(bool won, int level)
	{
		// Forty names, where a name's index is its build index; slots not named below read "Scene"
		// plus their index, so winning level 4 is expected to lead to "Scene5".
		string[] build = new string[40];
		for (int i = 0; i < build.Length; i++) build[i] = "Scene" + i;
		build[0] = "MainMenu"; build[36] = "LevelSuccess"; build[37] = "LevelFail"; build[38] = "Phase1_Complete"; build[39] = "DonatedYet";
		Scene.Load(won ? "LevelSuccess" : "LevelFail", build);
		Variables.LoadStats();
		Variables.CurrentLevel = level;
		Text money = Scene.Add<Text>("MoneyText"), time = Scene.Add<Text>("TimeText"), score = Scene.Add<Text>("ScoreText");
		GameObject panel = new GameObject("MoneyPanel");
		GoogleAnalyticsV3 ga = Scene.Add<GoogleAnalyticsV3>("GA");
		// A failed level gets only the three texts and the money panel; a won one also gets the
		// score and time panels, whose presence NextSceneAfterAWin checks.
		if (!won)
		{
			LevelFailController fail = Scene.Add<LevelFailController>("LevelFail");
			fail.money = money; fail.time = time; fail.score = score; fail.moneyPanel = panel; fail.ga = ga;
			return fail;
		}
		LevelSuccessController success = Scene.Add<LevelSuccessController>("LevelSuccess");
		success.money = money; success.time = time; success.score = score; success.moneyPanel = panel; success.ga = ga;
		success.scorePanel = new GameObject("ScorePanel");
		success.timePanel = new GameObject("TimePanel");
		return success;
	}

	[Fact]
	public void LevelWon()
	{
		LevelSuccessController won = (LevelSuccessController)Results(true, 4);
		// Set after Results, because Results calls Variables.LoadStats.
		Variables.Total_Levels_Played = 2;
		Variables.tempMoney = 12; Variables.tempTime = "01:15"; Variables.tempScore = 340;
		Variables.scoreFLevels[3] = 340; Variables.scoreBLevels[2] = 500;
		Scene.Run(1);
		Assert.Equal("12 Million", won.money.text);
		Assert.Equal("01:15", won.time.text);
		Assert.Equal("340", won.score.text);
		Assert.Equal(5, Variables.CurrentLevel);
		Assert.Equal(5, Variables.Total_Levels_Played);
		// 840 is the sum of the two best scores set above: 340 from scoreFLevels[3] plus 500 from
		// scoreBLevels[2].
		Assert.Equal(840, PlayerPrefs.GetInt("HighScore", 0));
		won.MainMenuLevel();
		Scene.Run(1);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void LevelFailed()
	{
		// Set before Results, so the first failed level is checked with phase 1 still running and
		// the money panel kept.
		Variables.phase1Over = false;
		LevelFailController failed = (LevelFailController)Results(false, 7);
		Variables.tempMoney = 3; Variables.tempTime = "00:00"; Variables.tempScore = 90;
		Scene.Run(1);
		Assert.Equal("3", failed.money.text);
		Assert.Equal("00:00", failed.time.text);
		Assert.Equal("90", failed.score.text);
		Assert.NotNull(GameObject.Find("MoneyPanel"));
		failed.LoadLevel();
		Scene.Run(1);
		// Retrying loads build index 7, the same level that was lost.
		Assert.Equal(7, Application.loadedLevel);

		Variables.phase1Over = true;
		failed = (LevelFailController)Results(false, 27);
		Scene.Run(1);
		// With phase 1 over, the money panel is gone after the run.
		Assert.Null(GameObject.Find("MoneyPanel"));
		failed.MainMenuLevel();
		Scene.Run(1);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void PauseMenuAndClickSound()
	{
		// The second and later arguments act as the build list, so "MainMenu" is index 0 and
		// "Phase2Scene5" is index 1.
		Scene.Load("Phase2Scene5", "MainMenu", "Phase2Scene5");
		AudioListener.volume = 0.8f;
		new GameObject("StatsPanel");
		GameObject hud = new GameObject("HUDCanvas", typeof(Canvas)), menu = new GameObject("PauseMenuCanvas", typeof(Canvas));
		// The pause menu starts hidden, so the assertions below show the two canvases trading
		// places.
		menu.GetComponent<Canvas>().enabled = false;
		PauseMenuEnabler enabler = Scene.Add<PauseMenuEnabler>("PauseMenuEnabler");
		Button pause = Scene.Add<Button>("Pause"), resume = Scene.Add<Button>("Resume"), home = Scene.Add<Button>("Home");
		pause.transform.parent = hud.transform;
		resume.transform.parent = home.transform.parent = menu.transform;
		pause.onClick.AddListener(enabler.PauseButton);
		resume.onClick.AddListener(enabler.ResumeButton);
		home.onClick.AddListener(enabler.HomeButton);
		AudioSource click = new GameObject("ClickSound", typeof(AudioSource)).GetComponent<AudioSource>();
		click.gameObject.AddComponent<ClickSound>().canvases = new[] { hud, menu };
		Scene.Run(1);
		Assert.Null(GameObject.Find("StatsPanel"));

		// Invoke calls the listeners at once, so the checks below need no frame step.
		pause.onClick.Invoke();
		Assert.True(click.isPlaying);
		Assert.Equal(0, Time.timeScale);
		Assert.False(Variables.giveControlsToPlayer);
		Assert.False(hud.GetComponent<Canvas>().enabled);
		Assert.True(menu.GetComponent<Canvas>().enabled);
		Assert.Equal(0, AudioListener.volume);

		// Stopping the sound first means isPlaying after Resume shows that the click played again.
		click.Stop();
		resume.onClick.Invoke();
		Assert.True(click.isPlaying);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Variables.giveControlsToPlayer);
		Assert.True(hud.GetComponent<Canvas>().enabled);
		Assert.False(menu.GetComponent<Canvas>().enabled);
		// The 0.8 set at the start comes back after the pause, which had turned the volume down to
		// 0.
		Assert.Equal(0.8f, AudioListener.volume);

		home.onClick.Invoke();
		Scene.Run(1);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ProgressKept()
	{
		LevelSuccessController won = (LevelSuccessController)Results(true, 9);
		Variables.PlayCount = 3; Variables.Total_Levels_Played = 9; Variables.truckHeight = 0.05f; Variables.LevelMoney = 7000000;
		Variables.scoreFLevels[20] = 11; Variables.scoreBLevels[17] = 22; Variables.scoreELevels[1] = 33;
		Scene.Run(1);
		won.MainMenuLevel();
		Scene.Run(1);
		// Zeroing the in-memory values means anything seen after LoadStats must come from what was
		// saved when MainMenuLevel ran.
		Variables.PlayCount = Variables.CurrentLevel = Variables.Total_Levels_Played = Variables.LevelMoney = 0;
		Variables.truckHeight = 0;
		Variables.scoreFLevels[20] = Variables.scoreBLevels[17] = Variables.scoreELevels[1] = 0;
		Variables.LoadStats();
		Assert.Equal(3, Variables.PlayCount);
		Assert.Equal(10, Variables.CurrentLevel);
		Assert.Equal(10, Variables.Total_Levels_Played);
		Assert.Equal(0.05f, Variables.truckHeight);
		Assert.Equal(7000000, Variables.LevelMoney);
		Assert.Equal(new[] { 11, 22, 33 }, new[] { Variables.scoreFLevels[20], Variables.scoreBLevels[17], Variables.scoreELevels[1] });
		Variables.scoreELevels[1] = 0;
		Variables.CheckHighScore();
		// 66 is 11 + 22 + 33, kept from the earlier run; dropping one score to 0 does not lower
		// the high score.
		Assert.Equal(66, PlayerPrefs.GetInt("HighScore", 0));
	}

	[Fact]
	public void NextSceneAfterAWin()
	{
		// Each case gives the level won, the scene name expected after LoadLevel, and whether the
		// money, score and time panels stay after the run.
		var cases = new (int won, string next, bool results)[] {
			(4, "Scene5", true), (12, "Phase1_Complete", true), (28, "Scene29", true), (29, "DonatedYet", false),
			(30, "DonatedYet", false), (31, "Scene32", false), (32, "DonatedYet", false), (33, "Scene34", false) };
		foreach (var c in cases)
		{
			LevelSuccessController won = (LevelSuccessController)Results(true, c.won);
			Scene.Run(1);
			// Each win sets the levels played to the won level plus one, for example 13 after
			// winning level 12.
			Assert.Equal(c.won + 1, Variables.Total_Levels_Played);
			foreach (string panel in new[] { "MoneyPanel", "ScorePanel", "TimePanel" })
				Assert.Equal(c.results, GameObject.Find(panel) != null);
			won.LoadLevel();
			Scene.Run(1);
			Assert.Equal(c.next, Application.loadedLevelName);
		}
	}

	[Fact]
	public void HighScoreIsTheTotalOfBestScoresAndOnlyRises()
	{
		Results(true, 20);
		// 25 is above the 21 that winning level 20 would give, and it stays 25 after the run.
		Variables.Total_Levels_Played = 25;
		Variables.scoreFLevels[0] = 4000; Variables.scoreFLevels[20] = 1; Variables.scoreBLevels[17] = 20; Variables.scoreELevels[1] = 300;
		Scene.Run(1);
		Assert.Equal(25, Variables.Total_Levels_Played);
		// 4000 + 1 + 20 + 300 = 4321, the total of the best scores set above.
		Assert.Equal(4321, PlayerPrefs.GetInt("HighScore", 0));
		Variables.scoreELevels[1] = 0;
		Variables.CheckHighScore();
		Assert.Equal(4321, PlayerPrefs.GetInt("HighScore", 0));
		Variables.scoreBLevels[0] = 5000;
		Variables.CheckHighScore();
		// 4000 + 1 + 20 + 0 + 5000 = 9021: a new best score raises the total.
		Assert.Equal(9021, PlayerPrefs.GetInt("HighScore", 0));
	}

	[Fact]
	public void BubbleHoldsControlUntilEveryMessageIsDismissed()
	{
		Scene.Load("DalvoLiaPeshawar_Phase1_Level2");
		GameControls game = Scene.Add<GameControls>("GameControls");
		game.ga = Scene.Add<GoogleAnalyticsV3>("GA");
		game.TRUCK = new GameObject("pickup_truck");
		game.HUDCanvas = new GameObject("HUDCanvas");
		new GameObject("TargetPanel").transform.parent = game.HUDCanvas.transform;
		new GameObject("TargetText", typeof(Text));
		game.HUDTimeText = new GameObject("Time", typeof(Text));
		game.HUDMoneyText = new GameObject("Money", typeof(Text));
		game.HUDScoreText = new GameObject("Score", typeof(Text));
		Text clock = game.HUDTimeText.GetComponent<Text>();
		// The three messages are expected in this order, each one shown after a 15-frame run.
		foreach (string message in new[] { "Imran Belvito is on his fund-raising vehicle. ",
			"Tilt your device right and left to turn. ", "Touch anywhere on screen to speed up. " })
		{
			Scene.Run(15);
			Assert.Equal(message, Scene.bubble.messageText.text);
			Assert.True(Scene.bubble.bubble.activeSelf);
			Assert.False(Variables.giveControlsToPlayer);
			// The clock stays blank while a message holds control.
			Assert.Equal("", clock.text);
			Scene.bubble.dismissMessage();
		}
		Assert.False(Scene.bubble.bubble.activeSelf);
		Assert.True(Variables.giveControlsToPlayer);
		Scene.Run(1);
		// Minutes and seconds, each two digits; a value of 90 would read "01:30".
		Assert.Equal(string.Format("{0:00}:{1:00}", Constants.LevelTime[1] / 60, Constants.LevelTime[1] % 60), clock.text);
	}
}
