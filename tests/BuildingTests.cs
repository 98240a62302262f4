/*
 * Drives the phase-two building levels one scene at a time. Each test loads named scenes and
 * creates only the objects that the controller or mission script under test reaches through public
 * fields or by name. It then advances frames with Scene.Run and acts through SendMessage or public
 * methods. The checks cover bubble messages, active flags, the loaded scene and the scores in the
 * static Variables class. Those scores outlive a single level, so most tests zero the entries they
 * assert on before the first frame. Level wires a controller by reflection, which lets the floor
 * tests run one setup over six controller types.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BuildingTests
{
	/// <summary>Scene "Build" (build list Menu, Build, Next) with a HUD holding ClockText and ScoreText and the
	/// controller of that type with two sounds, wired as in the editor: each GameObject field to its own object
	/// named after it (with an Animator; hudCanvas to the HUD), each Text field to a new Text, each array empty.</summary>
	static Component Level(System.Type type)
	{
		// Next follows Build in the level list, so the success paths below end with Next loaded,
		// while a reload stays on Build.
		Scene.Load("Build", "Menu", "Build", "Next");
		// ClockText and ScoreText sit under the HUD object, which is also what hudCanvas receives,
		// so hiding hudCanvas hides both texts; tests reach ClockText later with GameObject.Find.
		GameObject hud = new GameObject("HUD"), g = new GameObject("GameController");
		new GameObject("ClockText", typeof(Text)).transform.parent = hud.transform;
		new GameObject("ScoreText", typeof(Text)).transform.parent = hud.transform;
		Component c = g.AddComponent(type);
		g.AddComponent<AudioSource>();
		g.AddComponent<AudioSource>();
		// GetFields sees only public fields. Each GameObject field gets a fresh object carrying
		// the field's own name, which is how the floor test looks up floor2, finishedFloor2 or
		// secCam by name. Each GameObject[] field gets an empty array, so iterating it yields
		// nothing. Fields of other types keep whatever the component set.
		foreach (var f in type.GetFields())
			if (f.FieldType == typeof(GameObject)) f.SetValue(c, f.Name == "hudCanvas" ? hud : new GameObject(f.Name, typeof(Animator)));
			else if (f.FieldType == typeof(Text)) f.SetValue(c, new GameObject(f.Name, typeof(Text)).GetComponent<Text>());
			else if (f.FieldType == typeof(GameObject[])) f.SetValue(c, new GameObject[0]);
		return c;
	}

	[Fact]
	public void ReachTheSiteAndClearTheBushes()
	{
		// Site sits at index 1 between Menu and Next; CurrentLevel is later expected to be 2, the
		// index of Next.
		Scene.Load("Site", "Menu", "Site", "Next");
		Scene.Add<GameControllerP2S1>("GameController");
		GameObject truck = new GameObject("Truck", typeof(MissionP2S2), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource));
		GameObject arrow = new GameObject("Arrow") { tag = "Arrow" };
		arrow.transform.parent = truck.transform;
		MissionP2S2 m = truck.GetComponent<MissionP2S2>();
		m.Cam = new GameObject("Cam", typeof(AudioSource), typeof(AudioSource));
		// The camera sound is started here so that reaching the site can be shown to stop it.
		m.Cam.GetComponent<AudioSource>().Play();
		m.bushes = new[] { new GameObject("Bush", typeof(Collider)) { tag = "Bushes" }, new GameObject("Bush", typeof(Collider)) { tag = "Bushes" } };
		Collider site = new GameObject("Site", typeof(Collider)) { tag = "ConstructionSite" }.GetComponent<Collider>();
		Transform traffic = Scene.Add<TrafficMovementP2S1>("Traffic").transform;
		// These flags are static and keep their values across tests, so they are set explicitly
		// before the first frame.
		GameControllerP2S1.bushesScene = true;
		TrafficMovementP2S1.move = true;
		Variables.tempScore = 0;
		Variables.scene = 2;
		Scene.Run(1);
		// Entering the site trigger shows messages[1] after a frame, hides the arrow, stops the
		// camera sound and retags the site, while bushesScene stays true.
		truck.SendMessage("OnTriggerEnter", site);
		Scene.Run(1);
		Assert.Equal(Constants.messages[1], Scene.bubble.messageText.text);
		Assert.True(GameControllerP2S1.bushesScene);
		Assert.False(arrow.activeSelf || m.Cam.GetComponent<AudioSource>().isPlaying || site.tag == "ConstructionSite");
		Scene.bubble.dismissMessage();
		// Each bush hit adds 10, so one bush from a zero score gives 10.
		truck.SendMessage("OnTriggerEnter", m.bushes[0].GetComponent<Collider>());
		Assert.Equal(10, Variables.tempScore);
		truck.SendMessage("OnTriggerEnter", m.bushes[1].GetComponent<Collider>());
		// After the last bush and 100 frames the scene is still Site, messages[2] is up, scene is
		// still 2 and no object named Bush remains.
		Scene.Run(100);
		Assert.Equal("Site", Application.loadedLevelName);
		Assert.Equal(Constants.messages[2], Scene.bubble.messageText.text);
		Assert.Equal(2, Variables.scene);
		Assert.Null(GameObject.Find("Bush"));
		Scene.bubble.dismissMessage();
		// Traffic has not moved in the 30 frames before the truck enters a MoveTraffic trigger;
		// within 30 frames after it, it has passed z 4.
		Scene.Run(30);
		Assert.Equal(0f, traffic.position.z);
		truck.SendMessage("OnTriggerEnter", new GameObject("Road", typeof(Collider)) { tag = "MoveTraffic" }.GetComponent<Collider>());
		Scene.Run(30);
		Assert.True(traffic.position.z > 4);
		Assert.Equal("Site", Application.loadedLevelName);
		// The level change comes between 30 and 62 frames after the traffic trigger: Site is still
		// loaded at 30, Next at 62.
		Scene.Run(32);
		Assert.Equal("Next", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel", 0));
	}

	[Fact]
	public void ReachTheArrowToOpenTheBuildMenu()
	{
		// Only Site is loaded; the build canvas starts hidden, so its showing can only come from
		// the arrow trigger.
		Scene.Load("Site");
		GameObject truck = new GameObject("Truck", typeof(MissionP2S3), typeof(AudioSource), typeof(AudioSource));
		MissionP2S3 m = truck.GetComponent<MissionP2S3>();
		m.buildCanvas = new GameObject("BuildCanvas");
		m.buildCanvas.SetActive(false);
		GameObject arrow = new GameObject("Arrow", typeof(Collider)) { tag = "Arrow" };
		Scene.Run(1);
		// Entering the arrow shows the build canvas, hides the arrow and takes the controls from
		// the player in one call, with no frame in between.
		truck.SendMessage("OnTriggerEnter", arrow.GetComponent<Collider>());
		Assert.True(m.buildCanvas.activeSelf);
		Assert.False(arrow.activeSelf || Variables.giveControlsToPlayer);
	}

	[Fact]
	public void BuildTheBasement()
	{
		GameControllerP2S5 c = (GameControllerP2S5)Level(typeof(GameControllerP2S5));
		// A single inactive floor, which buildFloor must switch on.
		c.floors = new[] { new GameObject("Floor", typeof(Animator)) };
		c.floors[0].SetActive(false);
		// cranePos and basementTransform are the positions the crane and the floor are expected to
		// end up at.
		c.cranePos.transform.position = new Vector3(4, 0, 9);
		c.basementTransform.transform.localPosition = new Vector3(0, -6, 0);
		TimeController t = c.gameObject.AddComponent<TimeController>();
		t.timeLimit = 100;
		t.clockText = GameObject.Find("ClockText").GetComponent<Text>();
		// The chained assignment zeroes all three static values, so the later totals can only come
		// from this run.
		Variables.tempScore = Variables.scoreBLevels[3] = Variables.Total_Levels_Played = 0;
		Scene.Run(1);
		Assert.Equal(Constants.messages[5], Scene.bubble.messageText.text);
		Scene.bubble.dismissMessage();
		c.buildFloor();
		Assert.Equal(new Vector3(4, 0, 9), c.crane.transform.position);
		Assert.True(c.floors[0].activeSelf && !c.buildCanvas.activeSelf);
		// Two half-second frames take one second off the 100-second limit: 99 s reads 01:39.
		Scene.Run(2, 0.5f);
		Assert.Equal("01:39", t.clockText.text);
		// Crossfading basementCol to EndScene ends the build; within 2.5 s the floor sits at
		// basementTransform's local position, and one more second loads Next.
		c.basementCol.GetComponent<Animator>().CrossFade("EndScene", 0.3f);
		Scene.Run(5, 0.5f);
		Assert.Equal(new Vector3(0, -6, 0), c.floors[0].transform.localPosition);
		Assert.Equal("Build", Application.loadedLevelName);
		Scene.Run(2, 0.5f);
		Assert.Equal("Next", Application.loadedLevelName);
		// The bonus is 20 per minute and 10 per second left: 1 min 35 s gives 20 + 350 = 370, and
		// the same total lands in scoreBLevels[3].
		Assert.Equal(1 * 20 + 35 * 10, Variables.tempScore);
		Assert.Equal(Variables.tempScore, Variables.scoreBLevels[3]);
		Assert.Equal(2, Variables.Total_Levels_Played);
	}

	[Fact]
	public void GuideTheVehiclesAndBuildTheGroundFloor()
	{
		GameControllerP2S5_2 c = (GameControllerP2S5_2)Level(typeof(GameControllerP2S5_2));
		// FollowVehicle starts disabled with a target at z 100; the first guideVehicles call
		// enables it, and 8 one-second frames carry the vehicles past z 30.
		FollowVehicle follow = c.constructionVehicles.AddComponent<FollowVehicle>();
		follow.enabled = false;
		follow.target = new GameObject("Truck").transform;
		follow.target.position = new Vector3(0, 0, 100);
		// floor1 needs children named Cube and Columns; after the floor animation, Cube is
		// expected at cubeTransform's local position (0, 3, 0) and Columns is expected to be
		// active.
		new GameObject("Cube").transform.parent = c.floor1.transform;
		GameObject columns = new GameObject("Columns");
		columns.transform.parent = c.floor1.transform;
		c.cubeTransform.transform.localPosition = new Vector3(0, 3, 0);
		c.finishedWalls = new[] { new GameObject("Wall"), new GameObject("Wall") };
		// Every object the controller should reveal starts inactive, so each later activeSelf
		// check reflects the controller's own work.
		foreach (GameObject g in new[] { columns, c.floor1, c.secondArrow, c.secCam, c.newConstructionMaterial, c.finishedWalls[0], c.finishedWalls[1] }) g.SetActive(false);
		Variables.scoreBLevels[4] = 0;
		Scene.Run(1);
		// Messages 6 and 9 come one after the other, each after a dismiss and a frame.
		Assert.Equal(Constants.messages[6], Scene.bubble.messageText.text);
		Scene.bubble.dismissMessage();
		Scene.Run(1);
		Assert.Equal(Constants.messages[9], Scene.bubble.messageText.text);
		Scene.bubble.dismissMessage();
		// guideVehicles acts in two steps. The first call sends the vehicles off and relabels the
		// build button Build Ground Floor. The second shows floor1 and swaps mainCam for secCam.
		c.guideVehicles();
		Assert.True(follow.enabled && c.secondArrow.activeSelf && c.newConstructionMaterial.activeSelf && !c.buildCanvas.activeSelf);
		Assert.Equal("Build Ground Floor", c.buildCanvasButtonText.text);
		Scene.Run(8, 1f);
		Assert.True(c.constructionVehicles.transform.position.z > 30);
		c.guideVehicles();
		Assert.True(c.floor1.activeSelf && c.secCam.activeSelf && !c.mainCam.activeSelf && !c.buildCanvas.activeSelf);
		// Playing AnimationOver directly ends the floor animation without waiting for it.
		c.floor1.GetComponent<Animator>().Play("AnimationOver");
		Scene.Run(1, 1f);
		Assert.Equal(new Vector3(0, 3, 0), c.floor1.transform.FindChild("Cube").localPosition);
		// Only the first of the two finished walls is switched on.
		Assert.True(columns.activeSelf && c.finishedWalls[0].activeSelf && !c.finishedWalls[1].activeSelf);
		Scene.Run(6, 1f);
		Assert.Equal("Next", Application.loadedLevelName);
		// The clock text has the form MM:SS; with 02:05 left, the expected score is 5 x
		// baseScorePhase2 + 2 x 20 + 5 x 10.
		Assert.Equal(5 * Constants.baseScorePhase2 + int.Parse(c.time.text.Substring(0, 2)) * 20 + int.Parse(c.time.text.Substring(3)) * 10, Variables.tempScore);
		Assert.Equal(Variables.tempScore, Variables.scoreBLevels[4]);
	}

	[Fact]
	public void BuildEachFloorAndTheVerandaThenLevelUpWithTheTimeBonus()
	{
		// Each row names the controller, its floor and finished-floor fields, the method that
		// starts the build, and the scoreBLevels slot that keeps the result. For the veranda both
		// field names are the same, so f and done are one object.
		foreach (var (type, floor, finished, build, best) in new[] {
			(typeof(GameControllerP2S5_3), "floor2", "finishedFloor2", "buildFirstFloor", 5),
			(typeof(GameControllerP2S5_4), "floor3", "finishedFloor3", "buildFirstFloor", 6),
			(typeof(GameControllerP2S8), "floor4", "finishedFloor4", "buildFloor", 9),
			(typeof(GameControllerP2S8_2), "floor5", "finishedFloor5", "buildFloor", 17),
			(typeof(GameControllerP2S8_3), "floor6", "finishedFloor6", "buildFloor", 10),
			(typeof(GameControllerP2S9), "Veranda", "Veranda", "buildFloor", 7) })
		{
			Component c = Level(type);
			Text clock = GameObject.Find("ClockText").GetComponent<Text>();
			// Only GameControllerP2S5_3 gets a TimeController here, with a 220 s limit on the HUD
			// clock.
			if (type == typeof(GameControllerP2S5_3)) { TimeController t = c.gameObject.AddComponent<TimeController>(); t.timeLimit = 220; t.clockText = clock; }
			// GameObject.Find returns active objects only, so these are found before they are
			// switched off below.
			GameObject f = GameObject.Find(floor), done = GameObject.Find(finished), cam = GameObject.Find("secCam"), columns = new GameObject("Columns");
			columns.transform.parent = f.transform;
			cam.GetComponent<Animator>().enabled = false;
			foreach (GameObject g in new[] { columns, f, done, cam }) g.SetActive(false);
			Variables.tempScore = Variables.scoreBLevels[best] = 0;
			Scene.Run(1);
			Scene.bubble.dismissMessage();
			// SendMessage calls the row's build method by name, either buildFirstFloor or
			// buildFloor.
			c.gameObject.SendMessage(build);
			// Building hides buildCanvas and mainCam, which is why Find returns null for both.
			Assert.True(f.activeSelf && cam.activeSelf && GameObject.Find("buildCanvas") == null && GameObject.Find("mainCam") == null);
			// Ten seconds pass without a level change while the animations are left running; once
			// AnimationOver is played on all three, the level finishes within five more seconds.
			Scene.Run(10, 1f);
			Assert.Equal("Build", Application.loadedLevelName);
			foreach (GameObject g in new[] { f, done, cam }) g.GetComponent<Animator>().Play("AnimationOver");
			Scene.Run(1, 1f);
			// Columns appear for every row except the veranda.
			Assert.Equal(type != typeof(GameControllerP2S9), columns.activeSelf);
			Scene.Run(4, 1f);
			Assert.Equal("Next", Application.loadedLevelName);
			// GameControllerP2S8_2 earns no time bonus; the others add 20 per minute and 10 per
			// second read from ClockText.
			int bonus = type == typeof(GameControllerP2S8_2) ? 0 : int.Parse(clock.text.Substring(0, 2)) * 20 + int.Parse(clock.text.Substring(3)) * 10;
			Assert.Equal(5 * Constants.baseScorePhase2 + bonus, Variables.tempScore);
			Assert.Equal(Variables.tempScore, Variables.scoreBLevels[best]);
		}
	}

	[Fact]
	public void RunningOutOfTimeOnAFloorFailsTheLevel()
	{
		foreach (System.Type type in new[] { typeof(GameControllerP2S5_3), typeof(GameControllerP2S5_4), typeof(GameControllerP2S8), typeof(GameControllerP2S8_2), typeof(GameControllerP2S8_3), typeof(GameControllerP2S9) })
		{
			// Each type gets a fresh scene, and messages[8] is expected once 305 one-second frames
			// have passed after the opening message.
			Level(type);
			Scene.Run(1);
			Scene.bubble.dismissMessage();
			Scene.Run(305, 1f);
			Assert.Equal(Constants.messages[8], Scene.bubble.messageText.text);
			Scene.bubble.dismissMessage();
			// Five seconds after that message is dismissed, the GameController object is gone and
			// another scene has been loaded.
			Scene.Run(5, 1f);
			Assert.Null(GameObject.Find("GameController"));
			// P2S8_2 restarts its own level (loadLevel(Application.loadedLevel)); the others fail.
			Assert.Equal(type == typeof(GameControllerP2S8_2) ? "Build" : "LevelFail", Application.loadedLevelName);
		}
	}

	[Fact]
	public void HospitalMessageThenTimedLevel()
	{
		GameControllerP2S6 h = (GameControllerP2S6)Level(typeof(GameControllerP2S6));
		// messageCanvas shows only on the second frame after BelvitoSb plays Public Gesture 2, not
		// the first.
		Scene.Run(1);
		h.BelvitoSb.GetComponent<Animator>().Play("Public Gesture 2");
		Scene.Run(1);
		Assert.False(h.messageCanvas.activeSelf);
		Scene.Run(1);
		Assert.True(h.messageCanvas.activeSelf);
		Assert.Equal("This Hospital is made by the people and for the people of Pakistan", h.messgeText.text);
		// Dismissing that message moves on to Next after one frame.
		h.dismissMessage();
		Scene.Run(1);
		Assert.Equal("Next", Application.loadedLevelName);

		GameControllerP2S7 c = (GameControllerP2S7)Level(typeof(GameControllerP2S7));
		Scene.Run(1);
		Assert.Equal(Constants.messages[13], Scene.bubble.messageText.text);
		Scene.bubble.dismissMessage();
		// After 46 frames the HUD is showing with 03:58 left, that is 238 s, so 240 one-second
		// frames run the clock out: messages[8] is up and the HUD is hidden.
		Scene.Run(46);
		Assert.True(c.hudCanvas.activeSelf);
		Assert.Equal("03:58", c.time.text);
		Scene.Run(240, 1f);
		Assert.Equal(Constants.messages[8], Scene.bubble.messageText.text);
		Assert.False(c.hudCanvas.activeSelf);
		Scene.bubble.dismissMessage();
		// Dismissing reloads Build, and the GameController object is gone.
		Scene.Run(1);
		Assert.Equal("Build", Application.loadedLevelName);
		Assert.Null(GameObject.Find("GameController"));
	}

	[Fact]
	public void ClearTheDebrisThenReachTheRoadArrows()
	{
		Scene.Load("Debris", "Menu", "Debris", "Next");
		GameObject truck = new GameObject("Truck", typeof(MissionP2S7), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource));
		MissionP2S7 m = truck.GetComponent<MissionP2S7>();
		// The rubble carries the Bushes tag, the same tag the site test uses for bushes.
		m.debri = new[] { new GameObject("Rubble", typeof(Collider)) { tag = "Bushes" }, new GameObject("Rubble", typeof(Collider)) { tag = "Bushes" } };
		m.removableObjects = new GameObject[0];
		// The clock has a 100 s limit and writes into a Text on its own object.
		TimeController t = Scene.Add<TimeController>("Clock");
		t.timeLimit = 100;
		t.clockText = t.gameObject.AddComponent<Text>();
		// The wait overlay starts hidden; clearing the last piece shows it.
		GameObject wait = new GameObject("PleaseWait");
		wait.SetActive(false);
		Scene.Add<WaitScript>("Wait").waitOverlay = wait;
		Variables.tempScore = Variables.scoreBLevels[8] = Variables.Total_Levels_Played = 0;
		Scene.Run(1);
		Assert.Equal(Constants.messages[13], Scene.bubble.messageText.text);
		Scene.bubble.dismissMessage();
		Scene.Run(2, 0.5f);
		Assert.Equal("01:39", t.clockText.text);
		// The first piece is hidden and the player keeps control; the second and last piece shows
		// the wait overlay and takes control away.
		truck.SendMessage("OnTriggerEnter", m.debri[0].GetComponent<Collider>());
		Assert.True(Variables.giveControlsToPlayer && !m.debri[0].activeSelf);
		truck.SendMessage("OnTriggerEnter", m.debri[1].GetComponent<Collider>());
		Assert.True(wait.activeSelf && !Variables.giveControlsToPlayer);
		// 3.5 s later Next is loaded, and the score 20 + 390 = 410 matches the 01:39 shown before
		// the pieces were cleared.
		Scene.Run(7, 0.5f);
		Assert.Equal("Next", Application.loadedLevelName);
		Assert.Equal(1 * 20 + 39 * 10, Variables.tempScore);
		Assert.Equal(Variables.tempScore, Variables.scoreBLevels[8]);
		Assert.Equal(2, Variables.Total_Levels_Played);

		Scene.Load("Roads", "Menu", "Roads", "Next");
		GameObject player = new GameObject("Truck", typeof(MissionP2S10));
		Scene.Add<GameControllerP2S10>("GameController");
		// buildRoads is set true before the first frame and found false after it; it becomes true
		// again only after the fifth arrow.
		GameControllerP2S10.buildRoads = true;
		Scene.Run(1);
		for (int i = 0; i < 5; i++)
		{
			Assert.False(GameControllerP2S10.buildRoads);
			GameObject arrow = new GameObject("Arrow", typeof(Collider)) { tag = "Arrow" };
			player.SendMessage("OnTriggerEnter", arrow.GetComponent<Collider>());
			Assert.False(arrow.activeSelf);
		}
		Assert.True(GameControllerP2S10.buildRoads);
		// 92 frames after the last arrow the level moves on and saves CurrentLevel as 2, the index
		// of Next.
		Scene.Run(92);
		Assert.Equal("Next", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel", 0));
	}

	[Fact]
	public void SlowFramesInARowWhileInControlRemoveTheExtraObjects()
	{
		Scene.Load("Debris");
		MissionP2S7 m = Scene.Add<MissionP2S7>("Truck");
		m.removableObjects = new[] { new GameObject("Van") };
		// Traced below: n slow frames in a row while the player is in control leave the Van, and n
		// + 1 remove it.
		int n = Constants.SlowFRCountThreshold;
		Scene.Run(1);
		// The first-frame message is still up, so these n + 1 slow frames remove nothing.
		Scene.Run(n + 1, 0.1f);
		Assert.NotNull(GameObject.Find("Van"));
		Scene.bubble.dismissMessage();
		// One frame at the default step between two runs of n slow frames breaks the streak, so 2n
		// slow frames in all still leave the Van; one more slow frame makes n + 1 in a row.
		Scene.Run(n, 0.1f);
		Scene.Run(1);
		Scene.Run(n, 0.1f);
		Assert.NotNull(GameObject.Find("Van"));
		Scene.Run(1, 0.1f);
		Assert.Null(GameObject.Find("Van"));
	}

	[Fact]
	public void CollisionsCostScoreOnlyWhileTheCrashSoundIsIdleAndThePlayerDrives()
	{
		// The same sequence runs for each of the three mission types.
		foreach (System.Type type in new[] { typeof(MissionP2S3), typeof(MissionP2S7), typeof(MissionP2S2) })
		{
			Scene.Load("Site");
			GameObject truck = new GameObject("Truck", type, typeof(AudioSource), typeof(AudioSource), typeof(AudioSource));
			// GetComponent returns the first AudioSource, which the test treats as the crash sound
			// and stops between steps.
			AudioSource crash = truck.GetComponent<AudioSource>();
			Collision wall = new Collision(new GameObject("Wall")), plane = new Collision(new GameObject("Plane") { tag = "FalsePlane" });
			Scene.Run(1);
			Scene.bubble.dismissMessage();
			int d = Constants.collisionScoreDeductionPhase2, score = 100 - d;
			Variables.tempScore = 100;
			// The Enter costs d; the Stay right after it, while the crash sound from that hit is
			// still playing, costs nothing, so 100 becomes 100 - d.
			truck.SendMessage("OnCollisionEnter", wall);
			truck.SendMessage("OnCollisionStay", wall);
			Assert.Equal(score, Variables.tempScore);
			crash.Stop();
			// With the sound stopped, staying on a FalsePlane costs nothing except in MissionP2S2.
			truck.SendMessage("OnCollisionStay", plane);
			if (type == typeof(MissionP2S2)) score -= d; // MissionP2S2 has no FalsePlane check
			Assert.Equal(score, Variables.tempScore);
			crash.Stop();
			// With controls taken from the player, a wall hit costs nothing; once they are back, a
			// Stay costs d again.
			Variables.giveControlsToPlayer = false;
			truck.SendMessage("OnCollisionEnter", wall);
			Assert.Equal(score, Variables.tempScore);
			Variables.giveControlsToPlayer = true;
			truck.SendMessage("OnCollisionStay", wall);
			Assert.Equal(score - d, Variables.tempScore);
		}
	}
}
