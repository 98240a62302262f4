/*
 * Drives this object from the arrow keys and, on B, switches on a growing run of the blocks array.
 * Thrust is ramped each frame and applied as forward movement.
 */
using UnityEngine;

[System.Serializable]
public class BulldozerScript : MonoBehaviour {
	public float thrust;
	public float left;
	public float right;
	public GameObject[] blocks;
	public int showing;
	public int building;

	public void  Start (){
		thrust = 0;
	}

	public void  Update (){
		if (Input.GetKeyDown("b")) {
			if (building == 0) {
				return;
			}
			Debug.Log ("B pressed");
			var i = 0;
			// With showing at 2, blocks 0 and 1 are activated and showing becomes 3. Because
			// building is cleared, later presses return early.
			foreach (var block in blocks) {
				Debug.Log ("***" + i + " of " + showing);
				if (i < showing) {
					block.SetActive(true);
					building = 0;
				} else if (i == showing) {
					showing += 1;
					break;
				}
				i += 1;
			}
		}
		if (Input.GetKey("up")) {
			if (thrust < 0.5f) {
				thrust += 0.01f;
			}
		} else {
			if (thrust > 0) {
				thrust -= 0.01f;
			}
		}
		if (Input.GetKey("right")) {
			transform.Rotate(0, 1, 0);
		} else {
			right = 0;
		}
		if (Input.GetKey("left")) {
			transform.Rotate(0, -1, 0);
		} else {
			left = 0;
		}
		transform.Translate((right-left), 0, (1*thrust));
		if (thrust < 0f){
			thrust = 0;
		}
	}
}
