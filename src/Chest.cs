/*
 * A chest that can start visible or be revealed later through Show, which activates it and adds a
 * minimap marker when both prefab and icon are set. PickUp disables its collider, plays a sound,
 * shows a "Collected!" notification and removes the marker. A cut-scene camera then frames the
 * chest for two seconds, or DestroySelf runs at once if there is no camera. DestroySelf completes
 * any attached MiniQuest, records the unlock with Controller and destroys the object.
 */
using System;
using UnityEngine;

public class Chest : MonoBehaviour {

	public ChestType type;

	public bool showAtStart;

	public GameObject miniMapGraphicPrefab;

	public Sprite miniMapIcon;

	private Camera cutSceneCamera;

	private bl_MiniMapItem mapItem;

	void Start() {
		if (showAtStart) {
			Show();

			// A chest already unlocked in saved progress only re-completes its quest and is
			// removed without a pickup.
			if (GetComponent<MiniQuest>() && Controller.IsChestUnlocked(type)) {
				GetComponent<MiniQuest>().CompleteMiniQuest();
				DestroyMiniMapItem();
				Destroy(gameObject);
			}
		}
	}

	#region private

	private void DestroySelf() {
		if (cutSceneCamera) cutSceneCamera.gameObject.SetActive(false);

		if (GetComponent<MiniQuest>())
			GetComponent<MiniQuest>().CompleteMiniQuest();

		Controller.UnlockChest(type);
		Destroy(gameObject);
	}

	private void DestroyMiniMapItem() {
		if (mapItem != null) {
			mapItem.DestroyItem(true);
			Destroy(mapItem);
		}
	}

	private void CreateMiniMapItem() {
		// If either is missing, mapItem stays null, which DestroyMiniMapItem allows for.
		if (miniMapGraphicPrefab != null && miniMapIcon != null) {
			mapItem = gameObject.AddComponent<bl_MiniMapItem>();
			mapItem.GraphicPrefab = miniMapGraphicPrefab;
			mapItem.Icon = miniMapIcon;
			mapItem.Size = 15f;
			mapItem.OffScreen = false;
			mapItem.isInteractable = false;
			mapItem.BorderOffScreen = 0.01f;
			mapItem.OffScreenSize = 10f;
			mapItem.m_Effect = ItemEffect.None;
		}
	}

	#endregion



	#region public

	public void Show() {
		gameObject.SetActive(true);

		CreateMiniMapItem();
	}

	public void PickUp() {
		GetComponent<Collider>().enabled = false;

		var title = String.Empty;

		switch (type) {
		case ChestType.kBlue:
			title = "Blue";
			break;
		case ChestType.kGreen:
			title = "Green";
			break;
		case ChestType.kRed:
			title = "Red";
			break;
		case ChestType.kWood:
			title = "Wood";
			break;
		}

		title += " Chest";

		GameController.SharedController().soundManager.PlayChestSound();
		GameController.SharedController().ShowAchNotification(title + " Collected!", 20);

		cutSceneCamera = GameController.SharedController().cutSceneCamera;

		DestroyMiniMapItem();

		if (cutSceneCamera) {
			cutSceneCamera.gameObject.SetActive(true);
			cutSceneCamera.transform.position = transform.TransformPoint(Vector3.forward + new Vector3(0f, 4f, 1f));
			cutSceneCamera.transform.LookAt(transform);
			// The string must match the DestroySelf method name, which also hides the camera.
			Invoke("DestroySelf", 2f);
		}
		else {
			DestroySelf();
		}
	}

	#endregion

}
