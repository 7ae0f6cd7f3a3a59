/*
 * Ticks this Toggle on each enable if the gem of its type is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class GemItemUI : MonoBehaviour {

	public GemType type;

	void OnEnable() {
		var isUnlocked = Controller.IsGemUnlocked(type);

		GetComponent<Toggle>().isOn = isUnlocked;
	}

}
