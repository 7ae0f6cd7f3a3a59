/*
 * Ticks this Toggle when tatoo tatooNum is crafted: on enable, and after TatooCraftButton crafts
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TatooItemUI : MonoBehaviour {

	public int tatooNum;

	void OnEnable() {
		UpdateState();
	}

	public void UpdateState() {
		var isCrafted = Controller.IsTatooCrafted(tatooNum);

		GetComponent<Toggle>().isOn = isCrafted;
	}

}
