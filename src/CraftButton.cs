/*
 * Enables this craft button only when its book, potion and other magic item are unlocked and its
 * magic is not yet crafted. It switches the "active" and "deactive" children to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class CraftButton : MonoBehaviour {

	public BookUIItem bookItem;

	public PotionUIItem potionItem;

	public OtherMagicUIItem otherMagicItem;

	public MagicItemUI magicItem;

	void OnEnable() {
		bool isInteractable = 	Controller.IsBookUnlocked(bookItem.type) &&
								Controller.IsPotionUnlocked(potionItem.type) &&
								Controller.IsOtherMagicItemUnlocked(otherMagicItem.type) &&
								!Controller.IsMagicCrafted(magicItem.type);

		var button = GetComponent<Button>();
		button.interactable = isInteractable;

		// Clearing first keeps repeated enables from stacking extra craft listeners.
		button.onClick.RemoveAllListeners();

		if (isInteractable) {
			button.onClick.AddListener(() => {
				Controller.CraftMagic(magicItem.type);
				magicItem.UpdateState();

				// The children are switched by hand because isInteractable is only worked out
				// again on the next OnEnable.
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
