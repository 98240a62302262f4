/*
 * The speech bubble. showMessage queues a message and withholds control from the player;
 * Update shows the front message; the OK button calls dismissMessage, which drops it and,
 * once none is left, hides the bubble and gives control back. The queue goes with the bubble's
 * scene: OnDestroy clears it and gives control back.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BubbleMessageController : MonoBehaviour {

	public GameObject bubble;
	public Text messageText;

	private static Queue<string> queue = new Queue<string>();

	public static void showMessage (string message) {
		queue.Enqueue(message);
		Variables.giveControlsToPlayer = false;
	}

	void Update () {
		if (queue.Count > 0) {
			bubble.SetActive(true);
			messageText.text = queue.Peek();
		}
	}

	public void dismissMessage () {
		if (queue.Count > 0) {
			queue.Dequeue();
		}
		if (queue.Count == 0) {
			bubble.SetActive(false);
			Variables.giveControlsToPlayer = true;
		}
	}

	void OnDestroy () {
		queue.Clear();
		Variables.giveControlsToPlayer = true;
	}
}
