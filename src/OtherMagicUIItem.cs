/*
 * Ticks this Toggle on each enable if the other magic item of its type is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class OtherMagicUIItem : MonoBehaviour {

	public OtherMagicItemType type;

	void OnEnable() {
		var isUnlocked = Controller.IsOtherMagicItemUnlocked(type);

		GetComponent<Toggle>().isOn = isUnlocked;
	}

}
