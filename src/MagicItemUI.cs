/*
 * Ticks this Toggle when its magic is crafted: on enable, and when CraftButton calls UpdateState
 * after crafting.
 */
using UnityEngine;
using UnityEngine.UI;

public class MagicItemUI : MonoBehaviour {

	public MagicType type;

	void OnEnable() {
		UpdateState();
	}

	public void UpdateState() {
		var isCrafted = Controller.IsMagicCrafted(type);

		GetComponent<Toggle>().isOn = isCrafted;
	}
}
