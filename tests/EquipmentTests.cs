/*
 * xUnit tests that run the game's level scripts frame by frame through the Scene and Engine
 * helpers. Each test loads a fresh scene and builds bare GameObjects for the public fields a
 * script needs. It then steps frames with Scene.Run, or calls collision and trigger handlers
 * directly with SendMessage. Finally it checks the static state in Variables, the bubble's text,
 * object activity and Application.loadedLevelName. Because that static state is shared, the
 * assembly turns off parallel tests, and values a test sets before stepping frames are what the
 * scripts read.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EquipmentTests
{
	/// <summary>
	/// Scene.Load passes this list on as Engine.scenes, the order that level changes load through;
	/// the tests expect Equipment to lead to BigEquipment and then to Ceremony.
	/// </summary>
	static readonly string[] Build = { "Menu", "Equipment", "BigEquipment", "Ceremony" };

	/// <summary>
	/// Builds a lifter with its mission component of the given type. The fields are set through
	/// dynamic, so they are found by name at run time and the helper works for both mission types.
	/// </summary>
	static GameObject Fork(string name, System.Type mission)
	{
		GameObject fork = new GameObject(name, typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(BulldozerDriveController));
		dynamic m = fork.AddComponent(mission);
		// The arrow has a BoxCollider so the tests can pass it to OnTriggerEnter as the drop-off
		// point; it starts inactive, and the missions show it while a box is held.
		m.arrow = new GameObject(name + "Arrow", typeof(BoxCollider)) { tag = "Arrow" };
		m.arrow.SetActive(false);
		m.forkonly = new GameObject(name + "Lift");
		return fork;
	}

	[Fact]
	public void UnloadTheTruckThenTheCraneMessage()
	{
		Scene.Load("Unload", "Menu", "Unload");
		GameControllerP3S1 game = Scene.Add<GameControllerP3S1>("GameController");
		game.truckWrapper = new GameObject("TruckWrapper", typeof(Animator));
		game.forkCam = new GameObject("ForkCam");
		game.forkCam.SetActive(false);
		game.truckCam = new GameObject("TruckCam");
		game.equip = new GameObject("Equipment");
		game.equip.SetActive(false);
		// One frame runs the controller's start: controls are withheld and the equipment stays
		// hidden until the truck animation ends.
		Scene.Run(1);
		Assert.False(Variables.giveControlsToPlayer);
		Assert.Equal(1, Variables.CurrentLevel);
		Assert.False(game.equip.activeSelf);
		// Reaching the "AnimationOver" state moves the view from the truck camera to the forklift
		// camera and queues the first bubble message.
		game.truckWrapper.GetComponent<Animator>().Play("AnimationOver");
		Scene.Run(2);
		Assert.True(game.forkCam.activeSelf && game.equip.activeSelf);
		Assert.False(game.truckCam.activeSelf);
		Assert.Equal(Constants.messages[23], Scene.bubble.messageText.text);
		Scene.bubble.dismissMessage();
		Scene.Run(1);
		Assert.Equal(Constants.messages[24], Scene.bubble.messageText.text);
		Scene.bubble.dismissMessage();
		Scene.Run(1);
		Assert.True(Variables.giveControlsToPlayer);
		// Loaded without a build list, so Engine.scenes holds only "Crane".
		Scene.Load("Crane");
		Scene.Add<GameControllerP3S2>("GameController");
		Scene.Run(1);
		Assert.Equal(Constants.messages[26], Scene.bubble.messageText.text);
	}

	[Fact]
	public void CarryTheEquipmentBoxes()
	{
		Scene.Load("Equipment", Build);
		GameObject fork = Fork("Fork", typeof(MissionP3S1)), box = null;
		MissionP3S1 m = fork.GetComponent<MissionP3S1>();
		TimeController clock = Scene.Add<TimeController>("Clock");
		// 125.5 s less the frames run before the check (2 × 1/30 s) is still 125.4 s, which is
		// shown as whole minutes and seconds, "02:05".
		clock.timeLimit = 125.5f;
		clock.clockText = Scene.Add<Text>("ClockText");
		Variables.tempScore = 10;
		Variables.scoreELevels[0] = Variables.Total_Levels_Played = 0;
		Scene.Run(1);
		// Each of the six boxes is snapped onto the fork at (0.6, 0.5, -1.6) and the lift is
		// raised to y = 1. The box carried before it has been deactivated by then. Entering the
		// arrow drops the box.
		for (int i = 0; i < 6; i++)
		{
			GameObject last = box;
			box = new GameObject("Box" + i) { tag = "EquipmentBox" };
			fork.SendMessage("OnCollisionEnter", new Collision(box));
			Assert.True(m.arrow.activeSelf);
			Assert.Equal(new Vector3(0.6f, 0.5f, -1.6f), box.transform.position);
			Assert.Equal(1, m.forkonly.transform.position.y);
			Assert.True(last == null || !last.activeSelf);
			fork.SendMessage("OnTriggerEnter", m.arrow.GetComponent<Collider>());
		}
		// After the sixth drop the arrow stays hidden, and the last box is left unparented and
		// retagged "FalsePlane".
		Assert.False(m.arrow.activeSelf);
		Assert.True(box.tag == "FalsePlane" && box.transform.parent == null);
		fork.SendMessage("OnCollisionEnter", new Collision(new GameObject("BigBox") { tag = "EquipmentBoxBig" }));
		Scene.Run(1);
		Assert.Equal(Constants.messages[25], Scene.bubble.messageText.text);
		Assert.Equal("02:05", clock.clockText.text);
		// 95 frames is about 3.2 s, enough for the level to end and load the next scene in Build.
		// The test then expects the score 100, the first level score 100, and both level counters
		// at 2.
		Scene.Run(95);
		Assert.Equal("BigEquipment", Application.loadedLevelName);
		Assert.True(Variables.giveControlsToPlayer);
		Assert.Equal(100, Variables.tempScore);
		Assert.Equal(100, Variables.scoreELevels[0]);
		Assert.True(Variables.CurrentLevel == 2 && Variables.Total_Levels_Played == 2);
	}

	[Fact]
	public void OneBoxAtATimeAndTheBigBoxWaitsForSix()
	{
		Scene.Load("Equipment", Build);
		GameObject fork = Fork("Fork", typeof(MissionP3S1));
		GameObject a = new GameObject("A") { tag = "EquipmentBox" }, b = new GameObject("B") { tag = "EquipmentBox" }, big = new GameObject("Big") { tag = "EquipmentBoxBig" };
		Scene.Run(1);
		// While box a is held, box b is not picked up, and the big box is not accepted before six
		// drops.
		foreach (GameObject box in new[] { a, b, big }) fork.SendMessage("OnCollisionEnter", new Collision(box));
		Assert.Same(fork.transform, a.transform.parent);
		Assert.Null(b.transform.parent);
		fork.SendMessage("OnTriggerEnter", fork.GetComponent<MissionP3S1>().arrow.GetComponent<Collider>());
		fork.SendMessage("OnCollisionEnter", new Collision(big));
		// 100 frames pass with no scene change, so the early big-box collision did not end the
		// level.
		Scene.Run(100);
		Assert.Equal("Equipment", Application.loadedLevelName);
		Assert.True(Variables.giveControlsToPlayer);
	}

	[Fact]
	public void KnocksCostScoreOncePerCrashSound()
	{
		Scene.Load("Equipment");
		new GameObject("BigEquipmentObstacle");
		GameObject small = Fork("Small", typeof(MissionP3S1)), big = Fork("Big", typeof(MissionP3S2));
		GameObject wall = new GameObject("Wall"), plane = new GameObject("Plane") { tag = "FalsePlane" };
		Scene.Run(1);
		Variables.tempScore = 100;
		// Each lifter takes one wall hit. OnCollisionStay with the wall, or with a "FalsePlane"
		// object after the sound is stopped, costs nothing, and neither does a hit while controls
		// are withheld. So 100 drops only to 90, 5 per lifter.
		foreach (GameObject fork in new[] { small, big })
		{
			fork.SendMessage("OnCollisionEnter", new Collision(wall));
			fork.SendMessage("OnCollisionStay", new Collision(wall));
			// The test stops the first AudioSource by hand so that the later calls run with no
			// crash sound playing.
			fork.GetComponent<AudioSource>().Stop();
			fork.SendMessage("OnCollisionStay", new Collision(plane));
			Variables.giveControlsToPlayer = false;
			fork.SendMessage("OnCollisionEnter", new Collision(wall));
			Variables.giveControlsToPlayer = true;
		}
		Assert.Equal(90, Variables.tempScore);
		// A collision with a big box is not a knock; the next wall hit costs 5 again, 90 → 85.
		big.SendMessage("OnCollisionEnter", new Collision(new GameObject("BigBox") { tag = "EquipmentBoxBig" }));
		Assert.Equal(90, Variables.tempScore);
		big.SendMessage("OnCollisionEnter", new Collision(wall));
		Assert.Equal(85, Variables.tempScore);
	}

	[Fact]
	public void SwitchToTheBigLifterAndCarryTheBigBoxes()
	{
		GameObject small = null, big = null;
		MissionP3S2 s = null;
		// The level is loaded and the lifter arrow entered twice, each time from a fresh load.
		// Only the objects from the second pass are used after the loop.
		for (int play = 0; play < 2; play++)
		{
			Scene.Load("BigEquipment", Build);
			new GameObject("BigEquipmentObstacle");
			small = Fork("Small", typeof(MissionP3S2));
			big = Fork("Big", typeof(MissionP3S2));
			s = small.GetComponent<MissionP3S2>();
			s.smallFork = small;
			s.bigFork = big;
			s.arrowLifter = new GameObject("LifterArrow", typeof(BoxCollider)) { tag = "Arrow" };
			s.smallCam = new GameObject("SmallCam");
			s.bigCam = new GameObject("BigCam");
			s.bigCam.SetActive(false);
			big.GetComponent<BulldozerDriveController>().enabled = false;
			Scene.Run(1);
			small.SendMessage("OnTriggerEnter", s.arrowLifter.GetComponent<Collider>());
		}
		// The timer and score values are set after loading, so the level-end code reads these
		// values and not those from the earlier frames.
		TimeController.mins = 1;
		TimeController.secs = 30;
		Variables.tempScore = 50;
		Variables.scoreELevels[0] = 7;
		Variables.scoreELevels[1] = 0;
		Engine.Hold(KeyCode.UpArrow);
		// While message 27 is shown, the big lifter does not move even with UpArrow held; it
		// drives only after the message is dismissed.
		Scene.Run(10);
		Assert.Equal(Constants.messages[27], Scene.bubble.messageText.text);
		Assert.Equal(0, big.transform.position.z);
		Scene.bubble.dismissMessage();
		Scene.Run(10);
		Engine.Release(KeyCode.UpArrow);
		// Entering the lifter arrow hides that arrow and the small camera and shows the big
		// camera. It also destroys the object named "BigEquipmentObstacle", and only the big
		// lifter moves.
		Assert.False(s.arrowLifter.activeSelf || s.smallCam.activeSelf);
		Assert.True(s.bigCam.activeSelf);
		Assert.Null(GameObject.Find("BigEquipmentObstacle"));
		Assert.True(big.transform.position.z > 0 && small.transform.position.z == 0);
		MissionP3S2 m = big.GetComponent<MissionP3S2>();
		// Four big boxes: a picked-up box leaves the lifter where it is, and each drop at the
		// arrow ends a round. The first three rounds stay on BigEquipment and the fourth loads
		// Ceremony.
		for (int i = 1; i <= 4; i++)
		{
			big.SendMessage("OnCollisionEnter", new Collision(new GameObject("BigBox") { tag = "EquipmentBoxBig" }));
			Vector3 at = big.transform.position;
			Scene.Run(5);
			Assert.Equal(at, big.transform.position);
			big.SendMessage("OnTriggerEnter", m.arrow.GetComponent<Collider>());
			Scene.Run(95);
			Assert.Equal(i < 4 ? "BigEquipment" : "Ceremony", Application.loadedLevelName);
		}
		// The test expects 370 after starting from 50. It is written to the second level score,
		// and the first level score of 7 is left as it was.
		Assert.Equal(370, Variables.tempScore);
		Assert.True(Variables.scoreELevels[1] == 370 && Variables.scoreELevels[0] == 7);
		Assert.Equal(3, Variables.CurrentLevel);
	}

	[Fact]
	public void OpeningCeremony()
	{
		Scene.Load("Opening", "Menu", "Opening", "DonatedYet");
		GameObject belvito = new GameObject("BelvitoSb", typeof(Animator), typeof(BoxCollider), typeof(GameControllerP3S3));
		GameControllerP3S3 c = belvito.GetComponent<GameControllerP3S3>();
		c.ga = Scene.Add<GoogleAnalyticsV3>("GA");
		c.BelvitoSb = belvito;
		c.message = new GameObject("Message");
		c.message.SetActive(false);
		c.survivor = new GameObject("Survivor", typeof(Animator));
		c.DocNEng = new[] { new GameObject("Doctor", typeof(Animator)) };
		c.confetti = new[] { new GameObject("Confetti") };
		c.confetti[0].SetActive(false);
		c.ribbonCloth = new GameObject("RibbonCloth");
		c.ribbonCloth.SetActive(false);
		c.ribbonStill = new GameObject("RibbonStill");
		Animator anim = belvito.GetComponent<Animator>(), survivor = c.survivor.GetComponent<Animator>();
		Scene.Run(1);
		Assert.True(c.message.activeSelf);
		// Once the "Idle" state plays, the message is hidden and Belvito walks to (0.5, 0, 0.05)
		// with "Walk" set.
		anim.Play("Idle");
		Scene.Run(10);
		Assert.False(c.message.activeSelf);
		Assert.True(anim.GetBool("Walk"));
		Assert.Equal(new Vector3(0.5f, 0, 0.05f), belvito.transform.position);
		Assert.False(c.confetti[0].activeSelf);
		// Hitting the ribbon collider stops the walk and disables Belvito's own collider, so it
		// can't trigger again. It also starts the survivor's and the doctors' animations; confetti
		// follows one frame later and the cloth ribbon after seven more.
		belvito.SendMessage("OnTriggerEnter", Scene.Add<BoxCollider>("RibbonCutCollider"));
		Assert.False(anim.GetBool("Walk") || belvito.GetComponent<BoxCollider>().enabled);
		Assert.True(survivor.GetCurrentAnimatorStateInfo(0).IsName("RibbonCutting"));
		Assert.True(c.DocNEng[0].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("applause2"));
		Scene.Run(1);
		Assert.True(c.confetti[0].activeSelf);
		Scene.Run(7);
		Assert.True(c.ribbonCloth.activeSelf);
		Assert.Null(GameObject.Find("RibbonStill"));
		survivor.Play("EndGame");
		// A level of 30 is reset to 0 when the "EndGame" state leads on to the DonatedYet scene.
		Variables.CurrentLevel = 30;
		Scene.Run(35);
		Assert.Equal("DonatedYet", Application.loadedLevelName);
		Assert.Equal(0, Variables.CurrentLevel);
	}

	[Fact]
	public void RoadSurfaceMaterial()
	{
		Scene.Load("Road");
		Material opaque = new Material { color = new Color(1, 0, 0, 1) }, alpha = new Material { color = new Color(0, 0, 1, 1) };
		Engine.Register("surfaceMaterial", opaque);
		Engine.Register("surfaceAlphaMaterial", alpha);
		MeshRenderer[] roads = new MeshRenderer[2];
		// Type 0 uses the registered "surfaceMaterial" (red) and type 1 uses
		// "surfaceAlphaMaterial" (blue). Opacity is 0.25 × (type + 1), so 0.25 and 0.5.
		for (int type = 0; type < 2; type++)
		{
			MarkerScript marker = Scene.Add<MarkerScript>("Marker");
			marker.objectScript.materialType = type;
			marker.objectScript.surfaceOpacity = 0.25f * (type + 1);
			roads[type] = new GameObject("Surface", typeof(MeshRenderer), typeof(SurfaceScript)).GetComponent<MeshRenderer>();
			roads[type].transform.parent = marker.transform;
		}
		Scene.Run(1);
		Color a = roads[0].sharedMaterial.color, b = roads[1].sharedMaterial.color;
		Assert.True(a.r == 1 && a.a == 0.25f && b.b == 1 && b.a == 0.5f);
		// The registered materials keep alpha 1, so each surface has its own material with the
		// marker's opacity.
		Assert.True(opaque.color.a == 1 && alpha.color.a == 1);
	}

	[Fact]
	public void TimedDestruction()
	{
		Scene.Load("Effects");
		TimedObjectDestructor keep = Scene.Add<TimedObjectDestructor>("Keep"), all = Scene.Add<TimedObjectDestructor>("All");
		keep.timeOut = all.timeOut = 0.5f;
		keep.detachChildren = true;
		new GameObject("Kept").transform.parent = keep.transform;
		new GameObject("Lost").transform.parent = all.transform;
		// 15 frames of 1/30 s is exactly the 0.5 s timeout, and "Keep" still exists then; two more
		// frames remove it.
		Scene.Run(15);
		Assert.NotNull(GameObject.Find("Keep"));
		Scene.Run(2);
		// Without detachChildren the child is destroyed with its parent; with it, the child
		// survives at the root.
		Assert.True(GameObject.Find("All") == null && GameObject.Find("Lost") == null);
		Assert.Null(GameObject.Find("Kept").transform.parent);
	}

	[Fact]
	public void DonorReachesOutToTheTruck()
	{
		Scene.Load("Prototype");
		DonorScript donor = Scene.Add<DonorScript>("Donor");
		donor.thelight = new GameObject("Light");
		Animator justin = Scene.Add<Animator>("Justin");
		donor.justin = justin.gameObject;
		Collider truck = Scene.Add<BoxCollider>("Truck"), other = Scene.Add<BoxCollider>("Other");
		truck.tag = "pickup_truck";
		Scene.Run(1);
		// A collider tagged "pickup_truck" turns the light off, plays Justin's collect animation
		// and sets the donor's x to -0.1.
		donor.gameObject.SendMessage("OnTriggerEnter", truck);
		Assert.False(donor.thelight.activeSelf);
		Assert.True(justin.GetCurrentAnimatorStateInfo(0).IsName("Collect From Truck Left Level Alternative "));
		Assert.Equal(-0.1f, donor.transform.position.x, 5);
		donor.thelight.SetActive(true);
		justin.Play("CollectL");
		// With Justin already in "CollectL", a second truck trigger changes nothing: the light
		// stays on.
		donor.gameObject.SendMessage("OnTriggerEnter", truck);
		Assert.True(donor.thelight.activeSelf && justin.GetCurrentAnimatorStateInfo(0).IsName("CollectL"));
		justin.Play("Idle");
		// An untagged collider still turns the light off but doesn't move the donor again.
		donor.gameObject.SendMessage("OnTriggerEnter", other);
		Assert.False(donor.thelight.activeSelf);
		Assert.Equal(-0.1f, donor.transform.position.x, 5);
	}

	[Fact]
	public void BulldozerDrivesAndShowsTheNextBlock()
	{
		Scene.Load("Bulldozer");
		BulldozerScript dozer = Scene.Add<BulldozerScript>("Bulldozer");
		dozer.blocks = new[] { new GameObject("Block0"), new GameObject("Block1") };
		foreach (GameObject block in dozer.blocks) block.SetActive(false);
		dozer.showing = dozer.building = 1;
		Engine.Hold(KeyCode.B);
		Engine.Hold(KeyCode.UpArrow);
		Engine.Hold(KeyCode.RightArrow);
		// 90 frames is 3 s of turning to a yaw of 90°, i.e. 30° per second, with thrust near 0.5.
		// Only block 0 is shown for the showing and building values of 1.
		Scene.Run(90);
		Assert.True(dozer.blocks[0].activeSelf);
		Assert.False(dozer.blocks[1].activeSelf);
		Assert.Equal(90, dozer.transform.eulerAngles.y, 1);
		Assert.InRange(dozer.thrust, 0.49f, 0.52f);
		Engine.Release(KeyCode.UpArrow);
		Engine.Release(KeyCode.RightArrow);
		Scene.Run(60);
		// After the keys are released thrust falls to 0, and pressing B again shows no block. Only
		// after building is set back to 1 does B show block 1.
		Engine.Hold(KeyCode.B);
		Scene.Run(2);
		Assert.Equal(0, dozer.thrust);
		Assert.False(dozer.blocks[1].activeSelf);
		dozer.building = 1;
		Engine.Hold(KeyCode.B);
		Scene.Run(1);
		Assert.True(dozer.blocks[1].activeSelf);
	}

	[Fact]
	public void DrivePrototype()
	{
		Scene.Load("Prototype");
		Go go = Scene.Add<Go>("Truck");
		Transform justin = new GameObject("Justin").transform;
		justin.parent = go.transform;
		go.transform.position = new Vector3(235, 0, 0);
		go.FirstCamera = Scene.Add<Camera>("Camera1");
		go.SecondCamera = Scene.Add<Camera>("Camera2");
		go.MainCamera = new GameObject("Main", typeof(Camera), typeof(AudioSource)).GetComponent<Camera>();
		// Alpha2 selects the second camera and Alpha1 the first. The engine sound's pitch rises to
		// 1.1 while driving.
		Engine.Hold(KeyCode.Alpha2);
		Engine.Hold(KeyCode.UpArrow);
		Engine.Hold(KeyCode.RightArrow);
		Scene.Run(10);
		Assert.True(go.SecondCamera.enabled && !go.FirstCamera.enabled);
		Assert.Equal(1.1f, go.MainCamera.GetComponent<AudioSource>().pitch, 4);
		// In 10 frames the truck moves from x 235 to 237 and z 0.55, and the child Justin shifts
		// to local x 0.5 in the turn's direction.
		Assert.True(Vector3.Distance(new Vector3(237, 0, 0.55f), go.transform.position) < 0.001f);
		Assert.Equal(0.5f, justin.localPosition.x, 4);
		Engine.Hold(KeyCode.Alpha1);
		Scene.Run(30);
		Assert.True(go.FirstCamera.enabled && !go.SecondCamera.enabled);
		// x stops at 240 on the right, and after turning left it stops at 230.
		Assert.Equal(240, go.transform.position.x);
		Assert.InRange(justin.localPosition.x, 0.59f, 0.66f);
		Engine.Release(KeyCode.RightArrow);
		Engine.Hold(KeyCode.LeftArrow);
		Scene.Run(60);
		Assert.Equal(230, go.transform.position.x);
		Assert.InRange(justin.localPosition.x, -0.66f, -0.59f);
		// Placed at 300, outside 230–240, the truck is not moved at all while the keys are held.
		go.transform.position = new Vector3(300, 0, 0);
		Scene.Run(5);
		Assert.Equal(new Vector3(300, 0, 0), go.transform.position);
		go.transform.position = new Vector3(235, 0, 0);
		Engine.Release(KeyCode.UpArrow);
		Engine.Release(KeyCode.LeftArrow);
		// Once the keys are released the truck slows to a stop within 60 frames and stays put.
		Scene.Run(60);
		Vector3 stopped = go.transform.position;
		Scene.Run(30);
		Assert.Equal(stopped, go.transform.position);
	}
}
