/*
 * Moves its traffic forward once move is set (by MissionP2S2's MoveTraffic trigger). Start clears it.
 */
using UnityEngine;

public class TrafficMovementP2S1 : MonoBehaviour {

	public static bool move;
	public float speed = 5;

	void Start () {
		move = false;
	}

	void Update () {
		if (move) {
			transform.Translate(0, 0, speed * Time.deltaTime);
		}
	}
}
