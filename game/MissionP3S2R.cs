/*
 * An empty behaviour with no fields, methods or per-frame logic.
 */
using UnityEngine;

public class MissionP3S2R : MonoBehaviour {
	
}
