/*
 * Handles a Money object entering this trigger in Belvito's GAME_STATE_USERCONTROL: it passes the
 * object to his BelvitoQuettaScript, adds the labelled donation to the total, refreshes the money
 * and score text, and plays a handshake.
 */
using UnityEngine;


public class HitDonationLeft : MonoBehaviour {

	GameObject belvito;

	// Use this for initialization
	void Start ()
	{
		belvito = GameObject.Find("Belvito");
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnTriggerEnter(Collider other)
	{
		var script = belvito.GetComponent<BelvitoQuettaScript>();

		if(other.name == "Money" && BelvitoQuettaScript.gamestate == BelvitoQuettaScript.GAME_STATE_USERCONTROL)
		{
			script.receiveLeftState(other.gameObject);
			script.nowMoney = other.gameObject;
			other.gameObject.transform.LookAt(belvito.transform);
			// Translate uses local axes by default, so after LookAt this moves the object 10 units
			// away from Belvito.
			other.gameObject.transform.Translate(0,0,-10);

			string label = other.transform.parent.FindChild("LabelDad").transform.FindChild("DonationLabel").GetComponent<TextMesh>().text;
			string[] words = label.Split(' ');
			// Only the first space-separated word is parsed, so "25 Million" gives 25.
			int donation = int.Parse(words[0]);

			script.donationsReceived += donation;
			GameObject.Find("MoneyPanel").gameObject.transform.FindChild("MoneyText").GetComponent<UnityEngine.UI.Text>().text = "Rs." + script.donationsReceived + " Million";
			// Score is 1.5 times the total, truncated, so a total of 25 gives 37.
			script.score = (int)(script.donationsReceived * 1.5f);
			GameObject.Find("ScoreText").GetComponent<UnityEngine.UI.Text>().text = ""+script.score;

			other.gameObject.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Animator>().Play("ShakeHand",-1,0);
		}
	}
}
