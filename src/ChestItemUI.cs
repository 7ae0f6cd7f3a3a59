/*
 * Ticks this Toggle on each enable if the chest of its type is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChestItemUI : MonoBehaviour {

	public ChestType type;

	void OnEnable() {
		var isUnlocked = Controller.IsChestUnlocked(type);

		GetComponent<Toggle>().isOn = isUnlocked;
	}

}
