/*
 * Covers the phase-one driving levels. Level builds a scene around a GameControls or
 * GameControlsKarachiScene component and hands it the truck, HUD, pause menu and camera objects
 * through dynamic. Tests then press its accelerator, pause and home buttons and advance frames.
 * They read the clock, money and score texts, the truck position and the next scene load. The
 * remaining tests set up one script on its own, such as the truck controller, the donor hands, the
 * intro walk or the audience, with only the objects it reads.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DrivingTests
{
	/// <summary>
	/// Scene names are this prefix plus the level number, so P + 3 opens level 3.
	/// </summary>
	const string P = "DalvoLiaPeshawar_Phase1_Level";

	/// <summary>Driving scene 1 (0 is "Home"): controls T, truck, HUD, pause menu, music, level-one cameras.</summary>
	static T Level<T>(string name) where T : MonoBehaviour
	{
		// Home comes first in the build list and the level second; HomeButton is expected to load
		// Home.
		Scene.Load(name, "Home", name);
		Variables.AcceleratorClickCheck = false;
		// The music on Main Camera plays from the start, so the pause and time-up tests can see it
		// stop.
		new GameObject("Main Camera", typeof(Camera), typeof(AudioSource)).GetComponent<AudioSource>().Play();
		T game = Scene.Add<T>("GameControls");
		// A GA object is put in the ga field only when game is a GameControls.
		if (game is GameControls g) g.ga = Scene.Add<GoogleAnalyticsV3>("GA");
		// The target panel sits hidden under the HUD. The pause menu starts disabled, with a
		// StatsPanel/MoneyText that shows the money while paused. Front and Body start inactive so
		// the Karachi test can see them switched on.
		GameObject hud = new GameObject("HUD", typeof(Canvas)), menu = new GameObject("Menu", typeof(Canvas)), panel = new GameObject("TargetPanel"),
			stats = new GameObject("StatsPanel"), front = new GameObject("Front"), body = new GameObject("Body");
		panel.transform.parent = hud.transform;
		panel.SetActive(false);
		new GameObject("TargetText", typeof(Text)).transform.parent = panel.transform;
		menu.GetComponent<Canvas>().enabled = false;
		stats.transform.parent = menu.transform;
		new GameObject("MoneyText", typeof(Text)).transform.parent = stats.transform;
		front.SetActive(false);
		body.SetActive(false);
		// Fields are set through dynamic so one helper serves both controller types; each member
		// is resolved by name at run time, and a type lacking one throws at that line.
		dynamic d = game;
		d.TRUCK = new GameObject("pickup_truck", typeof(AudioSource), typeof(AudioSource));
		d.HUDCanvas = hud;
		d.PauseMenuCanvas = menu;
		d.HUDTimeText = new GameObject("Time", typeof(Text));
		d.HUDMoneyText = new GameObject("Money", typeof(Text));
		d.HUDScoreText = new GameObject("Score", typeof(Text));
		d.BelvitoFrontCamera = front;
		d.BelvitoBody = body;
		d.StartCamera = new GameObject("StartCamera");
		d.StartHost = new GameObject("StartHost");
		return game;
	}

	[Fact]
	public void DriveALevel()
	{
		// Each donor marker gets a PublicQuad clone 0.7 above it, and the right-hand one is also
		// halved in scale.
		Engine.Register("drivescene/PublicQuad", new GameObject("PublicQuad") { tag = "Public" });
		var game = Level<GameControls>(P + 2);
		new GameObject("Left") { tag = "DonorsLeft" }.transform.position = new Vector3(3, 0, 20);
		new GameObject("Right") { tag = "DonorsRight" }.transform.position = new Vector3(-3, 0, 40);
		// tempScore starts at 7, yet the HUD score still reads 0 after driving.
		Variables.tempScore = 7;
		Scene.Run(1);
		Assert.Equal("Imran Belvito is on his fund-raising vehicle. ", Scene.bubble.messageText.text);
		Assert.Equal("Target: Rs.10 Million", GameObject.Find("TargetText").GetComponent<Text>().text);
		GameObject[] quads = GameObject.FindGameObjectsWithTag("Public");
		Assert.Equal(new[] { new Vector3(3, 0.7f, 20), new Vector3(-3, 0.7f, 40) }, new[] { quads[0].transform.position, quads[1].transform.position });
		Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), quads[1].transform.localScale);
		// Before AcceleratorOn the truck stays at the origin for 30 frames.
		Scene.Run(30);
		Assert.Equal(Vector3.zero, game.TRUCK.transform.position);
		for (int i = 0; i < 3; i++) Scene.bubble.dismissMessage();
		// With the accelerator on, the truck moves 0.5 per frame, so 46 frames give z 23; with it
		// off, the truck stays there.
		game.AcceleratorOn();
		Scene.Run(46);
		Assert.Equal("02:28", game.HUDTimeText.GetComponent<Text>().text);
		Assert.Equal("Rs. 0 Million", game.HUDMoneyText.GetComponent<Text>().text);
		Assert.Equal("0", game.HUDScoreText.GetComponent<Text>().text);
		Assert.Equal(new Vector3(0, 0, 23), game.TRUCK.transform.position);
		game.AcceleratorOff();
		Scene.Run(5);
		Assert.Equal(new Vector3(0, 0, 23), game.TRUCK.transform.position);
	}

	[Fact]
	public void RunOutOfTime()
	{
		var game = Level<GameControls>(P + 3);
		string loaded = null;
		// sceneLoaded records the name of the next scene load, so the test can tell when the
		// reload happens.
		Engine.sceneLoaded = n => loaded = n;
		Scene.Run(1);
		Scene.Run(1, 0.5f);
		Variables.LevelMoney = 4000000;
		// Level 3's clock counts down from 03:00: after 178.5 s it reads 00:01, and two seconds
		// later it reads 00:00 with the out-of-time message up and the music stopped.
		Scene.Run(178, 1);
		Assert.Equal("00:01", game.HUDTimeText.GetComponent<Text>().text);
		Scene.Run(2, 1);
		Assert.Equal("00:00", game.HUDTimeText.GetComponent<Text>().text);
		Assert.Equal(" You are out of time. Please try again. ", Scene.bubble.messageText.text);
		Assert.False(GameObject.Find("Main Camera").GetComponent<AudioSource>().isPlaying);
		Scene.bubble.dismissMessage();
		// Two seconds after the dismiss nothing has loaded yet; after four the level reloads
		// itself, with LevelMoney and LevelTimer both back at 0.
		Scene.Run(2, 1);
		Assert.Null(loaded);
		Scene.Run(2, 1);
		Assert.Equal(P + 3, loaded);
		Assert.Equal(0, Variables.LevelMoney);
		Assert.Equal(0, Variables.LevelTimer);
	}

	[Fact]
	public void PauseResumeAndGoHome()
	{
		var game = Level<GameControls>(P + 3);
		AudioSource music = GameObject.Find("Main Camera").GetComponent<AudioSource>();
		AudioSource[] truck = game.TRUCK.GetComponents<AudioSource>();
		Scene.Run(1);
		Scene.Run(1, 0.5f);
		Variables.LevelMoney = 3000000;
		// Paused for 60 frames, the clock stays at 02:59, the pause canvas replaces the HUD, the
		// money panel shows 3000000 as Rs. 3 Million, and the music and both truck sources are
		// off.
		game.PauseButton();
		Scene.Run(60);
		Assert.Equal("02:59", game.HUDTimeText.GetComponent<Text>().text);
		Assert.True(game.PauseMenuCanvas.GetComponent<Canvas>().enabled && !game.HUDCanvas.GetComponent<Canvas>().enabled);
		Assert.Equal("Rs. 3 Million", GameObject.Find("MoneyText").GetComponent<Text>().text);
		Assert.False(music.isPlaying || truck[0].enabled || truck[1].enabled);
		// After resume the clock runs again and every sound comes back; HomeButton then loads
		// Home.
		game.ResumeButton();
		Scene.Run(30);
		Assert.Equal("02:58", game.HUDTimeText.GetComponent<Text>().text);
		Assert.True(game.HUDCanvas.GetComponent<Canvas>().enabled && !game.PauseMenuCanvas.GetComponent<Canvas>().enabled);
		Assert.True(music.isPlaying && truck[0].enabled && truck[1].enabled);
		game.HomeButton();
		Scene.Run(1);
		Assert.Equal("Home", Application.loadedLevelName);
	}

	[Fact]
	public void KarachiPauseLeavesTheSoundsOn()
	{
		// In the Karachi level pausing swaps the canvases but leaves the music and the truck sound
		// on, and resuming leaves timeScale at 1.
		var game = Level<GameControlsKarachiScene>(P + 1);
		Scene.Run(1);
		Scene.bubble.dismissMessage();
		Scene.bubble.dismissMessage();
		Scene.Run(2, 0.25f);
		game.PauseButton();
		Scene.Run(60);
		Assert.Equal("01:59", game.HUDTimeText.GetComponent<Text>().text);
		Assert.True(game.PauseMenuCanvas.GetComponent<Canvas>().enabled && !game.HUDCanvas.GetComponent<Canvas>().enabled);
		Assert.True(GameObject.Find("Main Camera").GetComponent<AudioSource>().isPlaying && game.TRUCK.GetComponent<AudioSource>().enabled);
		game.ResumeButton();
		Assert.True(game.HUDCanvas.GetComponent<Canvas>().enabled && Time.timeScale == 1);
	}

	[Fact]
	public void DriveTheKarachiLevel()
	{
		// playerName is inserted into the greeting.
		Variables.playerName = "Sara";
		var game = Level<GameControlsKarachiScene>(P + 1);
		new GameObject("Right") { tag = "DonorsRight" }.transform.position = new Vector3(-3, 0, 40);
		Scene.Run(1);
		Assert.Equal("Hello Sara! I will guide you in the game.  Let's start!", Scene.bubble.messageText.text);
		Assert.Equal(new Vector3(-3, 0.7f, 40), GameObject.Find("QuadFlipped(Clone)").transform.position);
		Scene.bubble.dismissMessage();
		Scene.bubble.dismissMessage();
		// One frame after AcceleratorOn the front camera and body show, the start camera hides,
		// and StartHost is destroyed.
		game.AcceleratorOn();
		Scene.Run(1);
		Assert.True(game.BelvitoFrontCamera.activeSelf && game.BelvitoBody.activeSelf && !game.StartCamera.activeSelf);
		Assert.Null(GameObject.Find("StartHost"));
		// Two frames at 0.5 per frame give z 1, whatever the frame's time step.
		Scene.Run(1, 0.5f);
		Assert.Equal("01:59", game.HUDTimeText.GetComponent<Text>().text);
		Assert.Equal("Rs. 0 Million", game.HUDMoneyText.GetComponent<Text>().text);
		Assert.Equal(new Vector3(0, 0, 1), game.TRUCK.transform.position);
		// Turned round, the truck is carried 50 back to z -49 over 100 more frames; this level
		// does not turn it round again, and the player keeps control.
		game.TRUCK.transform.Rotate(0, 180, 0);
		Scene.Run(100);
		Assert.Equal(new Vector3(0, 0, -49), game.TRUCK.transform.position);
		Assert.True(Variables.giveControlsToPlayer);
	}

	[Fact]
	public void TruckSpeedAndSteering()
	{
		Scene.Load(P + 3);
		var truck = Scene.Add<Phase1_Truck_CharacterController>("pickup_truck");
		// From rest, speed averages 0.5 per frame over the first 10 frames (reaching 5), then 0.2
		// over the next 20 (reaching 9), and levels off just above 20.
		truck.MoveSpeed = 6;
		truck.RotationSpeed = 90;
		Variables.truckSpeed = 0;
		Engine.Hold(KeyCode.UpArrow);
		Scene.Run(10);
		Assert.Equal(5, Variables.truckSpeed, 3);
		Scene.Run(20);
		Assert.Equal(9, Variables.truckSpeed, 3);
		Assert.Equal(new Vector3(6, 0, 0), truck.transform.position);
		Scene.Run(100);
		Assert.InRange(Variables.truckSpeed, 20, 20.2f);
		Engine.Release(KeyCode.UpArrow);
		// Steering right with UpArrow released turns the truck to 90 degrees in 30 frames while
		// speed falls 0.2 per frame, from 20 to 14. Braking then takes 0.4 per frame, from 14 to
		// 10 in 10 frames.
		Engine.Hold(KeyCode.RightArrow);
		Scene.Run(30);
		Assert.Equal(90, truck.transform.eulerAngles.y, 3);
		Assert.Equal(14, Variables.truckSpeed, 3);
		Engine.Release(KeyCode.RightArrow);
		Engine.Hold(KeyCode.DownArrow);
		Scene.Run(10);
		Assert.Equal(10, Variables.truckSpeed, 3);
		Assert.Equal(2, truck.transform.position.z, 3);
		Engine.Release(KeyCode.DownArrow);
		// With no input, speed falls to 0 within 200 frames. A stationary touch accelerates like
		// UpArrow, and while a message is shown the speed holds at 5.
		Scene.Run(200);
		Assert.Equal(0, Variables.truckSpeed);
		Engine.touches.Add(new Touch { phase = TouchPhase.Stationary });
		Scene.Run(10);
		Assert.Equal(5, Variables.truckSpeed, 3);
		BubbleMessageController.showMessage("Wait");
		Scene.Run(10);
		Assert.Equal(5, Variables.truckSpeed, 3);
	}

	[Fact]
	public void CollectFromDonors()
	{
		var game = Level<GameControls>(P + 3);
		Variables.CollectCount = 0;
		Animator belvito = Scene.Add<Animator>("Belvito");
		GameObject light = new GameObject("Light", typeof(Light));
		light.SetActive(false);
		var front = Scene.Add<Phase1_TruckFront>("TruckFront");
		var left = Scene.Add<Phase1_BelvitoLeftHand>("LeftHand");
		var right = Scene.Add<Phase1_BelvitoRightHand>("RightHand");
		// Both hands and the truck front share the same body animator, and the hands also share
		// one light.
		front.BelvitoBody = left.BelvitoBody = right.BelvitoBody = belvito.gameObject;
		left.Light = right.Light = light;
		foreach (GameObject hand in new[] { left.gameObject, right.gameObject }) { hand.AddComponent<AudioSource>(); hand.AddComponent<AudioSource>(); }
		// The halos are tagged after creation and parented to objects carrying DonorScriptCS and
		// SuperDonorScript.
		Collider halo = Scene.Add<Collider>("Halo"), superHalo = Scene.Add<Collider>("Halo"), marker = Scene.Add<Collider>("Marker");
		halo.tag = "LeftHalo";
		superHalo.tag = "SuperDonorRight";
		halo.transform.parent = new GameObject("Donor", typeof(DonorScriptCS)).transform;
		superHalo.transform.parent = new GameObject("SuperDonor", typeof(SuperDonorScript)).transform;
		Scene.Run(1);
		// The same marker is reused. Tagged DonorsLeft, it brings the tilt hint and the left
		// collect animation; retagged DonorsRight, it plays the right one and leaves the player in
		// control.
		marker.tag = "DonorsLeft";
		front.gameObject.SendMessage("OnTriggerEnter", marker);
		Scene.Run(1);
		Assert.Equal("Tilt your device towards donor to collect.", Scene.bubble.messageText.text);
		Assert.True(belvito.GetCurrentAnimatorStateInfo(0).IsName("Collect From Truck Left Level Alternative"));
		Scene.bubble.dismissMessage();
		marker.tag = "DonorsRight";
		front.gameObject.SendMessage("OnTriggerEnter", marker);
		Assert.True(Variables.giveControlsToPlayer);
		Assert.True(belvito.GetCurrentAnimatorStateInfo(0).IsName("Collect From Truck Right High Alternative"));
		// A left halo adds 2 million and a super donor 5 more, shown as Rs. 7 Million. Each halo
		// hides, its hand plays a sound, and the light turns on, going off again within 31 frames.
		left.gameObject.SendMessage("OnTriggerEnter", halo);
		Scene.Run(1);
		Assert.Equal("Rs. 2 Million", game.HUDMoneyText.GetComponent<Text>().text);
		Assert.False(halo.gameObject.activeSelf);
		Assert.True(left.GetComponents<AudioSource>()[0].isPlaying && light.activeSelf);
		right.gameObject.SendMessage("OnTriggerEnter", superHalo);
		Scene.Run(1);
		Assert.Equal("Rs. 7 Million", game.HUDMoneyText.GetComponent<Text>().text);
		Assert.False(superHalo.gameObject.activeSelf);
		Assert.True(right.GetComponents<AudioSource>()[1].isPlaying);
		Scene.Run(31);
		Assert.False(light.activeSelf);
	}

	[Fact]
	public void KarachiIntroWalk()
	{
		Scene.Load("Karachi");
		GameObject b = new GameObject("Belvito", typeof(Animator), typeof(BelvitoMoveScript)), front = new GameObject("Front"),
			back = new GameObject("Back", typeof(Animator)), truck = new GameObject("TruckCamera"), seat = new GameObject("Seat");
		var belvito = b.GetComponent<BelvitoMoveScript>();
		Animator walk = b.GetComponent<Animator>();
		belvito.AnimationCollider = new GameObject("AnimationCollider");
		belvito.CameraSetCollider = new GameObject("CameraSet", typeof(Collider));
		belvito.CameraChangeCollider = new GameObject("CameraChange", typeof(Collider));
		belvito.BelvitoCameraFront = front;
		belvito.BelvitoCameraBack = back;
		belvito.BelvitoCameraTruck = truck;
		belvito.BelvitoTruckPosition = seat;
		back.SetActive(false);
		truck.SetActive(false);
		seat.transform.position = new Vector3(5, 1, 30);
		// With BelvitoOn set, 10 frames of walking reach z 2.
		Variables.BelvitoOn = true;
		Scene.Run(10);
		Assert.Equal(new Vector3(0, 0, 2), b.transform.position);
		b.SendMessage("OnTriggerEnter", belvito.CameraChangeCollider.GetComponent<Collider>());
		Assert.True(back.activeSelf && !front.activeSelf);
		// After touching the seat and then the animation collider, 145 frames later the message is
		// up, the character has stopped at z 3 with its animator off, and the back camera is
		// turning. 10 more frames move it onto the seat at (5, 1, 30), facing 270 degrees and
		// idle.
		b.SendMessage("OnCollisionEnter", new Collision(seat));
		Scene.Run(5);
		b.SendMessage("OnCollisionEnter", new Collision(belvito.AnimationCollider));
		Scene.Run(145);
		Assert.Equal("City of light has donated generously", Scene.bubble.messageText.text);
		Assert.Equal(new Vector3(0, 0, 3), b.transform.position);
		Assert.False(walk.enabled);
		Assert.True(back.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CameraTurnBack"));
		Scene.Run(10);
		Assert.Equal(new Vector3(5, 1, 30), b.transform.position);
		Assert.Equal(270, b.transform.eulerAngles.y, 3);
		Assert.True(walk.enabled && walk.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
		// The camera-set trigger hands over from the back view to the truck view.
		b.SendMessage("OnTriggerEnter", belvito.CameraSetCollider.GetComponent<Collider>());
		Assert.True(truck.activeSelf && !back.activeSelf);
	}

	[Fact]
	public void AudienceFacesBelvitoAndCrowdAppears()
	{
		Scene.Load("KarachiScene");
		var audience = Scene.Add<KarachiAudienceScript>("Audience");
		audience.belvito = new GameObject("Belvito");
		// The audience turns to face the character: toward +x when the character stands at (10, 0,
		// 0), toward -z at (0, 0, -5).
		audience.belvito.transform.position = new Vector3(10, 0, 0);
		var crowd = Scene.Add<PublicOptimizer1>("CrowdTrigger");
		crowd.second1 = new GameObject("Crowd1");
		crowd.second2 = new GameObject("Crowd2");
		crowd.second1.SetActive(false);
		crowd.second2.SetActive(false);
		Scene.Run(1);
		Assert.Equal(new Vector3(1, 0, 0), audience.transform.rotation * Vector3.forward);
		audience.belvito.transform.position = new Vector3(0, 0, -5);
		Scene.Run(1);
		Assert.Equal(new Vector3(0, 0, -1), audience.transform.rotation * Vector3.forward);
		// A Truck collider entering the crowd trigger switches on both crowd groups at once.
		crowd.gameObject.SendMessage("OnTriggerEnter", Scene.Add<Collider>("Truck"));
		Assert.True(crowd.second1.activeSelf && crowd.second2.activeSelf);
	}

	[Fact]
	public void CountdownSkipsTimeWithheldByMessages()
	{
		var game = Level<GameControls>(P + 2);
		Text clock = game.HUDTimeText.GetComponent<Text>();
		// The three opening messages hold the clock at 02:30 through 20 one-second frames. With a
		// Wait message up, ten one-second frames leave it at 02:29, and one frame after dismissing
		// it reads 02:28.
		Scene.Run(20, 1);
		for (int i = 0; i < 3; i++) Scene.bubble.dismissMessage();
		Scene.Run(1);
		Assert.Equal("02:30", clock.text);
		Scene.Run(1, 0.5f);
		BubbleMessageController.showMessage("Wait");
		Scene.Run(10, 1);
		Assert.Equal("02:29", clock.text);
		Scene.bubble.dismissMessage();
		Scene.Run(1);
		Assert.Equal("02:28", clock.text);
	}

	[Fact]
	public void TimeUpOnlyOnTimedLevelsAndReloadWaitsForTheMessage()
	{
		// Level 1 runs 125 one-second frames without failing, and the player keeps control.
		Level<GameControls>(P + 1);
		Scene.Run(1);
		Scene.bubble.dismissMessage();
		Scene.bubble.dismissMessage();
		Scene.Run(125, 1);
		Assert.True(Variables.giveControlsToPlayer && !Variables.levelFailed);
		Level<GameControls>(P + 3);
		string loaded = null;
		Engine.sceneLoaded = n => loaded = n;
		Scene.Run(1);
		// Level 3 shows the out-of-time message within 190 s but loads nothing until it is
		// dismissed and a frame passes.
		Scene.Run(190, 1);
		Assert.Equal(" You are out of time. Please try again. ", Scene.bubble.messageText.text);
		Assert.Null(loaded);
		Scene.bubble.dismissMessage();
		Scene.Run(1);
		Assert.Equal(P + 3, loaded);
	}

	[Fact]
	public void HeadingBackTurnsTheTruckRound()
	{
		var game = Level<GameControls>(P + 3);
		Transform truck = game.TRUCK.transform;
		// 60 frames at 0.5 per frame put the truck at z 30; turned round with speed 10, it travels
		// 81 x 0.5 = 40.5 back to -10.5.
		game.AcceleratorOn();
		Scene.Run(60);
		truck.Rotate(0, 180, 0);
		Variables.truckSpeed = 10;
		Scene.Run(81);
		Assert.Equal(new Vector3(0, 0, -10.5f), truck.position);
		// Two frames later the wrong-way message is up, the truck faces +z again at the same spot,
		// and speed is 0; after dismissing, 30 frames carry it 15 forward to 4.5.
		Scene.Run(2);
		Assert.Equal("You were going wrong way! Your vehicle has been rotated.", Scene.bubble.messageText.text);
		Assert.Equal(new Vector3(0, 0, 1), truck.rotation * Vector3.forward);
		Assert.Equal(new Vector3(0, 0, -10.5f), truck.position);
		Assert.Equal(0, Variables.truckSpeed);
		Scene.bubble.dismissMessage();
		Scene.Run(30);
		Assert.Equal(new Vector3(0, 0, 4.5f), truck.position);
	}
}
