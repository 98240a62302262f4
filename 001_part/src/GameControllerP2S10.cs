/*
 * Holds the build-roads flag that MissionP2S10 sets once every arrow is reached.
 */
using UnityEngine;

public class GameControllerP2S10 : MonoBehaviour {

	public static bool buildRoads;
}
