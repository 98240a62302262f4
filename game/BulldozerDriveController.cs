/*
 * The forklift drive controller MissionP3S2 switches between: it drives as BulldozerScript does,
 * only while the player has control, its thrust taken from and written back to
 * Variables.truckSpeed, so the missions' zero stops it.
 */
using UnityEngine;

public class BulldozerDriveController : BulldozerScript {

	new void Start () {
		Variables.truckSpeed = 0;
	}

	new void Update () {
		if (Variables.giveControlsToPlayer) {
			thrust = Variables.truckSpeed;
			base.Update();
			Variables.truckSpeed = thrust;
		}
	}
}
