/*
 * Ticks this Toggle on each enable if its potion type is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class PotionUIItem : MonoBehaviour {

	public PotionType type;

	void OnEnable() {
		var isUnlocked = Controller.IsPotionUnlocked(type);

		GetComponent<Toggle>().isOn = isUnlocked;
	}

}
