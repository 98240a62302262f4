/*
 * Holds the bushes-scene flag that MissionP2S2 sets on reaching the construction site.
 */
using UnityEngine;

public class GameControllerP2S1 : MonoBehaviour {

	public static bool bushesScene;
}
