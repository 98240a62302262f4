/*
 * Follows the target vehicle, turning towards it and driving on until within stoppingDistance.
 * Left disabled by the scene until GameControllerP2S5_2 enables it.
 */
using UnityEngine;

public class FollowVehicle : MonoBehaviour {

	public Transform target;
	public float speed = 5;
	public float stoppingDistance = 5;

	void Update () {
		if (Vector3.Distance(transform.position, target.position) > stoppingDistance) {
			transform.LookAt(target);
			transform.Translate(0, 0, speed * Time.deltaTime);
		}
	}
}
