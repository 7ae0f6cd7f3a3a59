/*
 * Ticks this Toggle on each enable if the key of its type is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyItemUI : MonoBehaviour {

	public KeyType type;

	void OnEnable() {
		var isUnlocked = Controller.IsKeyUnlocked(type);

		GetComponent<Toggle>().isOn = isUnlocked;
	}

}
