/*
 * Enables this tatoo craft button only when its key and chest are unlocked and tatoo
 * tatooItem.tatooNum is not yet crafted. It switches the "active" and "deactive" children to
 * match.
 */
using UnityEngine;
using UnityEngine.UI;

public class TatooCraftButton : MonoBehaviour {

	public KeyItemUI keyItem;

	public ChestItemUI chestItem;

	public TatooItemUI tatooItem;

	void OnEnable() {
		bool isInteractable = 	Controller.IsKeyUnlocked(keyItem.type) &&
								Controller.IsChestUnlocked(chestItem.type) &&
								!Controller.IsTatooCrafted(tatooItem.tatooNum);

		var button = GetComponent<Button>();
		button.interactable = isInteractable;

		// Clearing listeners first stops repeated enables from adding a second craft action.
		button.onClick.RemoveAllListeners();

		if (isInteractable) {
			button.onClick.AddListener(() => {
				Controller.CraftTatoo(tatooItem.tatooNum);
				tatooItem.UpdateState();

				// The children are switched by hand because availability is only checked again on
				// the next enable.
				transform.FindChild("active").gameObject.SetActive(false);
				transform.FindChild("deactive").gameObject.SetActive(true);

				GameController.SharedController().uiController.UpdateUpgradesUI();
				GameController.SharedController().soundManager.PlayCraftSound();
			});

			transform.FindChild("active").gameObject.SetActive(true);
			transform.FindChild("deactive").gameObject.SetActive(false);
		}
		else {
			transform.FindChild("active").gameObject.SetActive(false);
			transform.FindChild("deactive").gameObject.SetActive(true);
		}
	}
}
