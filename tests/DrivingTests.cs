using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DrivingTests
{
	static GameControls Level(string name)
	{
		Scene.Load(name);
		GameControls game = Scene.Add<GameControls>("GameControls");
		game.ga = Scene.Add<GoogleAnalyticsV3>("GA");
		game.TRUCK = new GameObject("pickup_truck");
		game.HUDCanvas = new GameObject("HUDCanvas", typeof(Canvas));
		GameObject panel = new GameObject("TargetPanel");
		panel.transform.parent = game.HUDCanvas.transform;
		panel.SetActive(false);
		new GameObject("TargetText", typeof(Text)).transform.parent = panel.transform;
		game.HUDTimeText = new GameObject("Time", typeof(Text));
		game.HUDMoneyText = new GameObject("Money", typeof(Text));
		game.HUDScoreText = new GameObject("Score", typeof(Text));
		return game;
	}

	[Fact]
	public void DriveALevel()
	{
		GameControls game = Level("DalvoLiaPeshawar_Phase1_Level2");
		new GameObject("Marker") { tag = "DonorsLeft" };
		Scene.Run(1);
		Assert.Equal("Imran Belvito is on his fund-raising vehicle. ", Scene.bubble.messageText.text);
		Assert.Equal("Target: Rs." + Constants.LevelTargetMoney[1] / 1000000 + " Million", GameObject.Find("TargetText").GetComponent<Text>().text);
		Assert.Equal(2, GameObject.Find("QuadFlipped(Clone)") != null && GameObject.Find("PublicQuad(Clone)") != null ? 2 : 0);
		for (int i = 0; i < 3; i++) Scene.bubble.dismissMessage();
		game.AcceleratorOn();
		Scene.Run(31);
		Assert.Equal(string.Format("{0:00}:{1:00}", (Constants.LevelTime[1] - 1) / 60, (Constants.LevelTime[1] - 1) % 60), game.HUDTimeText.GetComponent<Text>().text);
		Assert.True(game.TRUCK.transform.position.z > 10);
	}
}
