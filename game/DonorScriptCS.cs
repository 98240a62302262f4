/*
 * A donor: AddMoney adds its donation (rupees) to Variables.LevelMoney.
 */
using UnityEngine;

public class DonorScriptCS : MonoBehaviour {

	public int donation = 2000000;

	public void AddMoney () {
		Variables.LevelMoney += donation;
	}
}
