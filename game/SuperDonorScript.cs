/*
 * A super donor: AddMoney adds its donation (rupees) to Variables.LevelMoney.
 */
using UnityEngine;

public class SuperDonorScript : MonoBehaviour {

	public int donation = 5000000;

	public void AddMoney () {
		Variables.LevelMoney += donation;
	}
}
