/*
 * Fixed game data: the bubble messages read by the construction levels, each driving level's
 * target money (rupees) and time (seconds), the phase 2 level times, scoring values and the
 * truck's speed settings.
 */
using UnityEngine;

/// <summary>
/// Messages are picked by index: GameControllerP2S8_3 shows 16 at start and 8 on time out, and
/// GameControllerP3S2 shows 26. The empty entries keep the later indices where they are, so
/// inserting or removing an entry shifts every message after it.
/// </summary>
public static class Constants {

	public static string[] messages = new string[] {
		"",
		"We have reached the construction site. Clear all the bushes so we can start building.",
		"Well done! All the bushes are cleared. The site is ready for construction.",
		"",
		"",
		"Now let's build the basement of the hospital.",
		"Next is the ground floor. Guide the construction vehicles to the building site.",
		"",
		"You are out of time. Please try again.",
		"Then build the ground floor before time runs out.",
		"Great work! Now build the first floor of the hospital.",
		"The first floor is done. Now build the second floor.",
		"",
		"Clear all the debris from the site before time runs out.",
		"Let's keep building. Build the next floor of the hospital.",
		"Well done! Now build the floor above it.",
		"Almost there! Build the last floor of the hospital.",
		"The floors are complete. Now build the veranda of the hospital.",
		"",
		"",
		"",
		"",
		"",
		"The equipment truck has been unloaded. The hospital equipment has arrived!",
		"Use the forklift to carry the equipment boxes to the arrow.",
		"Well done! All the equipment boxes have been delivered.",
		"Now the big equipment has arrived. Let's move it into the hospital.",
		"You have switched to the big lifter. Carry the big boxes to the arrow."
	};

	/// <summary>
	/// Twenty-six targets in rupees, rising from 5,000,000 to 160,000,000; the largest is well
	/// inside int's range, and the count matches LevelTime's twenty-six entries.
	/// </summary>
	public static int[] LevelTargetMoney = new int[] {
		5000000, 10000000, 20000000, 50000000, 55000000, 60000000, 65000000,
		70000000, 75000000, 80000000, 85000000, 90000000, 95000000, 100000000,
		105000000, 110000000, 115000000, 120000000, 125000000, 130000000,
		135000000, 140000000, 145000000, 150000000, 155000000, 160000000
	};

	/// <summary>
	/// Seconds per driving level: 120 shows as a 02:00 clock and 300 as 05:00.
	/// </summary>
	public static int[] LevelTime = new int[] {
		120, 150, 180, 240, 240, 240, 250, 250, 250, 260, 260, 260, 270,
		270, 270, 280, 280, 280, 290, 290, 290, 300, 300, 300, 300, 300
	};

	/// <summary>
	/// Eight phase 2 level times in seconds; GameControllerP2S8_3 counts down from index 7, which
	/// is 300 seconds.
	/// </summary>
	public static int[] phase2LevelTime = new int[] {
		180, 200, 220, 240, 240, 260, 280, 300
	};

	public static int collisionScoreDeductionPhase2 = 5;
	/// <summary>
	/// GameControllerP2S8_3 adds this for each of the first five changes of its clock's seconds, so
	/// at most 50 points.
	/// </summary>
	public static int baseScorePhase2 = 10;
	/// <summary>
	/// GameControllerP2S8_3 destroys its removable objects once more than this many frames in a row
	/// run under 20 fps. That happens on the 101st slow frame, which is at least five seconds at
	/// under 20 fps.
	/// </summary>
	public static int SlowFRCountThreshold = 100;

	public static float TruckTranslateZ = 0.5f;
	public static float truckStartingSpeed = 5f;
	public static float truckStartingAcceleration = 0.5f;
	public static float truckMovingSpeed = 20f;
	public static float truckMovingAcceleration = 0.2f;
}
