/*
 * Walks the city levels. City builds a scene around a BelvitoQuettaScript, with its crowd prefabs
 * registered with Engine, six cameras each carrying a named sound, and the HUD and pause panels
 * that are looked up by name. Tests move the character with held keys, touches and a tilt value,
 * and end animations by playing their last state directly. They check cameras, sounds, texts and
 * the scene loaded at the end. For walking tests City skips the intro first, so they start with
 * the player in control.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CityTests
{
	/// <summary>A city scene around Belvito, with the prefabs its crowd needs; when walking, the intro
	/// is skipped with F and its messages dismissed, so the player has control.</summary>
	static BelvitoQuettaScript City(string name, bool walking)
	{
		// The named scene is opened first and also heads the build list, followed by LevelSuccess,
		// LevelFail and MainMenu, the scenes tests expect to be loaded at the end.
		Scene.Load(name, name, "LevelSuccess", "LevelFail", "MainMenu");
		// The Donation prefab holds a Money collider and a DonationLabel text under LabelDad;
		// crowd members get a clone of it, which the donation test reaches as
		// Donation(Clone)/Money.
		GameObject donation = new GameObject("Donation"), dad = new GameObject("LabelDad");
		new GameObject("Money", typeof(BoxCollider)).transform.parent = donation.transform;
		dad.transform.parent = donation.transform;
		new GameObject("DonationLabel", typeof(TextMesh)).transform.parent = dad.transform;
		Engine.Register("Donation", donation);
		Engine.Register("PublicManBlue", new GameObject("PublicManBlue", typeof(Animator)));
		Engine.Register("dummies/PublicManBluex", new GameObject("PublicManBluex", typeof(DummyScript)));
		new GameObject("Menus", typeof(QuettaData), typeof(CityPauseResume));
		BelvitoQuettaScript b = new GameObject("Belvito", typeof(Animator), typeof(CapsuleCollider), typeof(Rigidbody)).AddComponent<BelvitoQuettaScript>();
		b.ga = Scene.Add<GoogleAnalyticsV3>("GA");
		// Camera i gets a child sound named kids[i]: cam1 Ambiance, cam2 Cheers, cam3 bgmusic and
		// cam4 Collect, which is how tests find each sound by name.
		string[] kids = { "Ambiance", "Cheers", "bgmusic", "Collect", "", "" };
		Camera[] c = new Camera[6];
		for (int i = 0; i < 6; i++)
		{
			c[i] = new GameObject("cam" + i, typeof(Animator), typeof(AudioListener), typeof(AudioSource), typeof(AudioSource)).AddComponent<Camera>();
			new GameObject(kids[i], typeof(AudioSource)).transform.parent = c[i].transform;
		}
		b.cam1 = c[0]; b.cam2 = c[1]; b.cam3 = c[2]; b.cam4 = c[3]; b.cam5 = c[4]; b.cam6 = c[5];
		// cam6 and belvito2 start inactive; finishing the level successfully switches them on.
		c[5].gameObject.SetActive(false);
		b.belvito2 = new GameObject("belvito2");
		b.belvito2.SetActive(false);
		b.truck2 = new GameObject("truck2");
		b.bundle = new GameObject("bundle");
		// Two objects are named MoneyText, one under MoneyPanel and one under StatsPanel; the
		// pause test reaches the stats one through its parent.
		new GameObject("MoneyText", typeof(Text)).transform.parent = new GameObject("MoneyPanel").transform;
		new GameObject("MoneyText", typeof(Text)).transform.parent = new GameObject("StatsPanel").transform;
		new GameObject("ScoreText", typeof(Text));
		new GameObject("SpeedPanel");
		Scene.Add<Canvas>("PauseMenuCanvas").enabled = false;
		GameObject target = new GameObject("TargetPanel");
		// TargetPanel lives under a canvas named HUDCanvas 1, whose enabled flag the pause test
		// checks.
		target.transform.parent = new GameObject("HUDCanvas 1", typeof(Canvas)).transform;
		target.SetActive(false);
		new GameObject("TargetText", typeof(Text)).transform.parent = target.transform;
		// For walking tests F is held for two frames and the two messages that follow are
		// dismissed.
		if (!walking) return b;
		Engine.Hold(KeyCode.F);
		Scene.Run(2);
		Engine.Release(KeyCode.F);
		Scene.bubble.dismissMessage();
		Scene.bubble.dismissMessage();
		return b;
	}

	[Fact]
	public void CityIntro()
	{
		BelvitoQuettaScript b = City("InCity1_Multan", false);
		Scene.Run(1);
		// Target money is stored in rupees and shown in whole millions by integer division.
		Assert.Equal("Target: Rs." + Constants.LevelTargetMoney[5] / 1000000 + " Million", GameObject.Find("TargetText").GetComponent<Text>().text);
		Assert.True(b.cam1.enabled && GameObject.Find("Ambiance").GetComponent<AudioSource>().isPlaying);
		// A one-frame F press skips the first camera: cam1's object goes off, and cam2 with the
		// Cheers sound takes over.
		Engine.Hold(KeyCode.F);
		Scene.Run(1);
		Engine.Release(KeyCode.F);
		Scene.Run(1);
		Assert.False(b.cam1.gameObject.activeSelf || b.cam3.enabled);
		Assert.True(b.cam2.enabled && b.anim.enabled && GameObject.Find("Cheers").GetComponent<AudioSource>().isPlaying);
		// Jumping to belvito1animover ends the intro; two frames later the welcome message, cam3
		// and bgmusic follow.
		b.anim.Play("belvito1animover");
		Scene.Run(2);
		Assert.Equal("The people of Multan welcome Imran Belvito.", Scene.bubble.messageText.text);
		Assert.True(b.cam3.enabled && GameObject.Find("bgmusic").GetComponent<AudioSource>().isPlaying);
		Scene.bubble.dismissMessage();
		// While the walk hint is up the character still stands at z 58.45; after it is dismissed,
		// three frames with UpArrow held move it 0.8 forward.
		Engine.Hold(KeyCode.UpArrow);
		Scene.Run(2);
		Assert.Equal("Walk through the public to your next vehicle.", Scene.bubble.messageText.text);
		Assert.Equal(58.45f, b.transform.position.z, 3);
		Scene.bubble.dismissMessage();
		Scene.Run(3);
		Assert.Equal(58.45f + 0.8f, b.transform.position.z, 3);
	}

	[Fact]
	public void WalkAndMeetTheCrowd()
	{
		// AccelerometerValue 1 is in place before the scene starts; the turn below combines
		// LeftArrow with a -0.4 tilt.
		Variables.AccelerometerValue = 1;
		BelvitoQuettaScript b = City("InCity1_Quetta", true);
		// The first crowd member is a dummy clone placed one unit above locationz[0], with a
		// Donation! label.
		GameObject dummy = GameObject.Find("PublicManBluex(Clone)");
		Assert.Equal(QuettaData.locationz[0] + Vector3.up, dummy.transform.position);
		Assert.Equal("Donation!", dummy.GetComponentsInChildren<TextMesh>()[0].text);
		// 71 frames of RightArrow, then one of LeftArrow with the tilt, leave the heading at 138
		// degrees to one decimal place.
		Engine.Hold(KeyCode.RightArrow);
		Scene.Run(71);
		Engine.Release(KeyCode.RightArrow);
		Engine.Hold(KeyCode.LeftArrow);
		Engine.acceleration = new Vector3(-0.4f, 0, 0);
		Scene.Run(1);
		Engine.Release(KeyCode.LeftArrow);
		Engine.acceleration = Vector3.zero;
		Assert.Equal(138, b.transform.eulerAngles.y, 1);
		Engine.Hold(KeyCode.UpArrow);
		Scene.Run(18);
		Assert.True(b.anim.GetCurrentAnimatorStateInfo(0).IsName("walk"));
		Engine.Release(KeyCode.UpArrow);
		Scene.Run(1);
		Assert.True(b.anim.GetCurrentAnimatorStateInfo(0).IsName("donothing"));
		// A stationary touch walks like UpArrow: 18 frames bring the character within 5 of
		// locationz[0]. There the dummy is replaced by a PublicManBlue clone at exactly that
		// point, with a label from 10 to 12 million.
		Engine.touches.Add(new Touch { phase = TouchPhase.Stationary });
		Scene.Run(18);
		Engine.touches.Clear();
		Assert.True(Vector3.Distance(b.transform.position, QuettaData.locationz[0]) < 5);
		Assert.NotEqual(dummy, GameObject.Find("PublicManBluex(Clone)"));
		GameObject man = GameObject.Find("PublicManBlue(Clone)");
		Assert.Equal(QuettaData.locationz[0], man.transform.position);
		Assert.Matches("^1[0-2] million$", man.GetComponentsInChildren<TextMesh>()[0].text);
	}

	[Fact]
	public void TakeADonation()
	{
		BelvitoQuettaScript b = City("InCity1_Quetta", true);
		GameObject hand = new GameObject("LeftHand", typeof(HitDonationLeft));
		hand.transform.parent = b.transform;
		Scene.Run(10, 0.01f);
		GameObject man = GameObject.Find("PublicManBlue(Clone)");
		Transform money = man.transform.FindChild("Donation(Clone)").FindChild("Money");
		// The first word of the label is the amount in millions, and the score adds half again,
		// truncated, so 11 gives Rs.11 Million and a score of 16.
		int amount = int.Parse(man.GetComponentsInChildren<TextMesh>()[0].text.Split(' ')[0]);
		hand.SendMessage("OnTriggerEnter", money.GetComponent<Collider>());
		Assert.Equal("Rs." + amount + " Million", GameObject.Find("MoneyText").GetComponent<Text>().text);
		Assert.Equal("" + (int)(amount * 1.5f), GameObject.Find("ScoreText").GetComponent<Text>().text);
		Assert.True(man.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("ShakeHand"));
		// Two frames later the bundle shows, the money hides, the character plays ReceiveLeft, and
		// cam4 with the Collect sound replaces cam3.
		Scene.Run(2);
		Assert.True(b.bundle.activeSelf && !money.gameObject.activeSelf && b.anim.GetCurrentAnimatorStateInfo(0).IsName("ReceiveLeft"));
		Assert.True(b.cam4.enabled && !b.cam3.enabled && GameObject.Find("Collect").GetComponent<AudioSource>().isPlaying);
		// Ending on DoneReceiving returns to cam3, hides the bundle, removes the donation clone
		// and gives control back.
		b.anim.Play("DoneReceiving");
		Scene.Run(2);
		Assert.True(b.cam3.enabled && !b.cam4.enabled && !b.bundle.activeSelf);
		Assert.Null(man.transform.FindChild("Donation(Clone)"));
		Assert.Equal(BelvitoQuettaScript.GAME_STATE_USERCONTROL, BelvitoQuettaScript.gamestate);
	}

	[Fact]
	public void FinishTheCity()
	{
		// scoreFLevels[6] is zeroed first, so the saved 90 can only come from this run.
		Variables.scoreFLevels[6] = 0;
		BelvitoQuettaScript b = City("InCity1_Quetta", true);
		b.donationsReceived = 60;
		b.score = 90;
		// Touching lastCollider ends the level; with 60 donations the success path follows, with
		// its message, cam5's first sound and belvito2 shown.
		b.gameObject.SendMessage("OnCollisionEnter", new Collision(new GameObject("lastCollider")));
		Scene.Run(2);
		Assert.Equal("Let's move to other cities.", Scene.bubble.messageText.text);
		Assert.True(b.cam5.enabled && b.cam5.GetComponents<AudioSource>()[0].isPlaying && b.belvito2.activeSelf);
		// Ending cam5's animation brings in cam6 with its sound and seats the character under
		// truck2, but the scene changes only after the message is dismissed.
		b.cam5.GetComponent<Animator>().Play("lastAnimationState");
		Scene.Run(2);
		Assert.True(b.cam6.gameObject.activeSelf && b.cam6.GetComponent<AudioSource>().isPlaying && !b.cam5.gameObject.activeSelf);
		Assert.Equal(b.truck2.transform, b.transform.parent);
		Assert.Equal("InCity1_Quetta", Application.loadedLevelName);
		Scene.bubble.dismissMessage();
		Scene.Run(1);
		Assert.Equal("LevelSuccess", Application.loadedLevelName);
		Assert.Equal(90, Variables.scoreFLevels[6]);
	}

	[Fact]
	public void CityPauseAndResume()
	{
		BelvitoQuettaScript b = City("InCity1_Quetta", true);
		CityPauseResume menu = GameObject.Find("Menus").GetComponent<CityPauseResume>();
		AudioSource music = GameObject.Find("bgmusic").GetComponent<AudioSource>();
		// 20 donations appear in the pause panel as Rs. 20 Million.
		b.donationsReceived = 20;
		Scene.Run(1);
		float heading = b.transform.eulerAngles.y;
		// While paused, held keys neither turn nor walk the character, the pause canvas replaces
		// the HUD canvas, and the music stops.
		menu.PauseButton();
		Engine.Hold(KeyCode.UpArrow);
		Engine.Hold(KeyCode.RightArrow);
		Scene.Run(3);
		Engine.Release(KeyCode.RightArrow);
		Assert.Equal(heading, b.transform.eulerAngles.y);
		Assert.False(b.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("walk"));
		Assert.Equal("Rs. 20 Million", GameObject.Find("StatsPanel").transform.FindChild("MoneyText").GetComponent<Text>().text);
		Assert.True(GameObject.Find("PauseMenuCanvas").GetComponent<Canvas>().enabled && !GameObject.Find("HUDCanvas 1").GetComponent<Canvas>().enabled);
		Assert.False(music.isPlaying);
		Assert.Equal(58.45f, b.transform.position.z, 3);
		// UpArrow is still held on resume, so the character moves past 58.45 within a frame.
		menu.ResumeButton();
		Scene.Run(1);
		Assert.True(music.isPlaying && GameObject.Find("HUDCanvas 1").GetComponent<Canvas>().enabled && !GameObject.Find("PauseMenuCanvas").GetComponent<Canvas>().enabled);
		Assert.True(b.transform.position.z > 58.45f);
		// Releasing the key during a pause still takes effect: after resuming, the character is
		// idle in donothing.
		menu.PauseButton();
		Engine.Release(KeyCode.UpArrow);
		Scene.Run(1);
		menu.ResumeButton();
		Scene.Run(1);
		Assert.True(b.anim.GetCurrentAnimatorStateInfo(0).IsName("donothing"));
		menu.goHome();
		Scene.Run(1);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void CitySuccessAgainstFailure()
	{
		// The target in millions, converted from rupees by integer division.
		int target = Constants.LevelTargetMoney[10] / 1000000;
		Variables.scoreFLevels[20] = 200;
		BelvitoQuettaScript b = City("InCity1_Islamabad", true);
		// One donation short of the target gives the failure message, cam5's second sound instead
		// of its first, and no belvito2.
		b.donationsReceived = target - 1;
		b.gameObject.SendMessage("OnCollisionEnter", new Collision(new GameObject("lastCollider")));
		Scene.Run(2);
		Assert.Equal("You failed to raise enough money for this level. Please try again.", Scene.bubble.messageText.text);
		Assert.True(b.cam5.GetComponents<AudioSource>()[1].isPlaying && !b.cam5.GetComponents<AudioSource>()[0].isPlaying && !b.belvito2.activeSelf);
		Scene.bubble.dismissMessage();
		Scene.Run(1);
		Assert.Equal("LevelFail", Application.loadedLevelName);
		// A fresh city that meets the target exactly succeeds, and its score of 150 leaves the
		// stored 200 in scoreFLevels[20] unchanged.
		b = City("InCity1_Islamabad", true);
		b.donationsReceived = target;
		b.score = 150;
		b.gameObject.SendMessage("OnCollisionEnter", new Collision(new GameObject("lastCollider")));
		Scene.Run(2);
		b.cam5.GetComponent<Animator>().Play("lastAnimationState");
		Scene.bubble.dismissMessage();
		Scene.Run(1);
		Assert.Equal("LevelSuccess", Application.loadedLevelName);
		Assert.Equal(200, Variables.scoreFLevels[20]);
	}
}
