// Plays the host's part (Unity's) for one driving level, "DalvoLiaPeshawar_Phase1_Level2": it sets up
// the objects the scene holds, steps its frames, presses the bubble's OK, holds the accelerator,
// delivers the donors' triggers and prints what the player sees, until the clock runs out and the
// scene reloads. All the game's behaviour comes from the game's own classes.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

class Program
{
	const string Level = "DalvoLiaPeshawar_Phase1_Level2";
	const float Frame = 1f / 30;

	/// <summary>A donor's marker, which the truck's front meets, and the part Belvito's hand touches.</summary>
	class Donor { public Collider marker, part; public int contact; }

	static int loads;
	static GameControls game;
	static BubbleMessageController bubble;
	static Button ok;
	static GameObject truck, leftHand;
	static List<Donor> donors;
	static Text[] hud;
	static string[] shown;
	static string message;

	static GameObject Add(string name, Transform parent, params System.Type[] components)
	{
		GameObject g = new GameObject(name, components);
		g.transform.parent = parent;
		return g;
	}

	/// <summary>The hand's light, off until the hand collects.</summary>
	static GameObject HandLight(GameObject hand)
	{
		GameObject light = Add(hand.name + "Light", hand.transform, typeof(Light));
		light.SetActive(false);
		return light;
	}

	/// <summary>A donor on a DonorsLeft marker at that z, left of the road; the hand touches its tagged part.</summary>
	static void AddDonor(float z, System.Type script, string part, string tag)
	{
		GameObject marker = new GameObject("DonorMarker", typeof(BoxCollider)) { tag = "DonorsLeft" };
		GameObject donor = Add(script.Name, marker.transform, script);
		GameObject touched = Add(part, donor.transform, typeof(CapsuleCollider));
		touched.tag = tag;
		marker.transform.position = new Vector3(-3, 0, z);
		donors.Add(new Donor { marker = marker.GetComponent<Collider>(), part = touched.GetComponent<Collider>() });
	}

	/// <summary>Sets up the objects the scene holds; the engine calls it each time the scene loads.</summary>
	static void Build(string scene)
	{
		System.Console.WriteLine("Scene loaded: " + scene);
		loads++;
		GameObject hudCanvas = new GameObject("HUDCanvas", typeof(Canvas));
		GameObject panel = Add("TargetPanel", hudCanvas.transform);
		Text target = Add("TargetText", panel.transform, typeof(Text)).GetComponent<Text>();
		panel.SetActive(false);
		GameObject time = Add("HUDTimeText", hudCanvas.transform, typeof(Text));
		GameObject money = Add("HUDMoneyText", hudCanvas.transform, typeof(Text));
		GameObject score = Add("HUDScoreText", hudCanvas.transform, typeof(Text));
		GameObject pauseCanvas = new GameObject("PauseMenuCanvas", typeof(Canvas));
		pauseCanvas.GetComponent<Canvas>().enabled = false;
		Add("MoneyText", Add("StatsPanel", pauseCanvas.transform).transform, typeof(Text));

		truck = new GameObject("pickup_truck", typeof(Phase1_TruckFront));
		GameObject body = Add("BelvitoBody", truck.transform, typeof(Animator));
		body.transform.localPosition = new Vector3(0, 1, 0);
		truck.GetComponent<Phase1_TruckFront>().BelvitoBody = body;
		// Each hand holds its two sounds, collection and big collection, and its light.
		leftHand = Add("LeftHand", body.transform, typeof(Phase1_BelvitoLeftHand), typeof(AudioSource), typeof(AudioSource));
		Phase1_BelvitoLeftHand left = leftHand.GetComponent<Phase1_BelvitoLeftHand>();
		left.BelvitoBody = body;
		left.Light = HandLight(leftHand);
		GameObject rightHand = Add("RightHand", body.transform, typeof(Phase1_BelvitoRightHand), typeof(AudioSource), typeof(AudioSource));
		Phase1_BelvitoRightHand right = rightHand.GetComponent<Phase1_BelvitoRightHand>();
		right.BelvitoBody = body;
		right.Light = HandLight(rightHand);

		donors = new List<Donor>();
		AddDonor(60, typeof(DonorScriptCS), "LeftHalo", "LeftHalo");
		AddDonor(150, typeof(SuperDonorScript), "SuperDonor", "SuperDonorLeft");

		bubble = new GameObject("Bubble").AddComponent<BubbleMessageController>();
		bubble.bubble = new GameObject("BubblePanel");
		bubble.messageText = Add("BubbleText", bubble.bubble.transform, typeof(Text)).GetComponent<Text>();
		ok = Add("OK", bubble.bubble.transform, typeof(Button)).GetComponent<Button>();
		ok.onClick.AddListener(bubble.dismissMessage);
		bubble.bubble.SetActive(false);

		game = new GameObject("GameControls").AddComponent<GameControls>();
		game.ga = new GameObject("GAv3").AddComponent<GoogleAnalyticsV3>();
		game.HUDCanvas = hudCanvas;
		game.PauseMenuCanvas = pauseCanvas;
		game.HUDTimeText = time;
		game.HUDMoneyText = money;
		game.HUDScoreText = score;
		game.TRUCK = truck;
		game.BelvitoBody = body;

		hud = new[] { target, time.GetComponent<Text>(), money.GetComponent<Text>(), score.GetComponent<Text>() };
		shown = new[] { "", "", "", "" };
		message = "";
	}

	static void Main()
	{
		Engine.scenes = new[] { Level };
		Engine.sceneLoaded = Build;
		Engine.Load(Level);
		// The player presses the accelerator button and holds it down.
		game.AcceleratorOn();
		string[] labels = { "HUD: ", "HUD time: ", "HUD money: ", "HUD score: " };
		// At most ten minutes of game time; the run ends once the reloaded scene shows its first message.
		for (int frame = 0; frame < 600 / Frame; frame++)
		{
			Engine.Step(Frame);
			for (int i = 0; i < hud.Length; i++)
				if (hud[i].text != shown[i]) System.Console.WriteLine(labels[i] + (shown[i] = hud[i].text));

			// The player reads each message as it shows and presses OK.
			if (!bubble.bubble.activeInHierarchy) message = "";
			else if (bubble.messageText.text != message)
			{
				System.Console.WriteLine("Message: " + (message = bubble.messageText.text));
				if (loads > 1) return;
				ok.onClick.Invoke();
			}

			// The physics: the truck's front meets a donor as it draws level, Belvito's left hand
			// touches the donor a unit further on, and the front leaves it three units on.
			foreach (Donor d in donors)
			{
				float past = truck.transform.position.z - d.marker.transform.position.z;
				if (d.contact == 0 && past >= 0) truck.SendMessage("OnTriggerEnter", d.marker);
				else if (d.contact == 1 && past >= 1) leftHand.SendMessage("OnTriggerEnter", d.part);
				else if (d.contact == 2 && past >= 3) truck.SendMessage("OnTriggerExit");
				else continue;
				d.contact++;
			}
		}
	}
}
