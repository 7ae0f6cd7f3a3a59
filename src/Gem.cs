/*
 * A gem that spins in place and is revealed by Show, which adds a minimap marker. PickUp disables
 * its collider, announces the gem, removes the marker and speeds up the spin before it slows to a
 * stop while a cut-scene camera watches. After two seconds, or at once without a camera,
 * DestroySelf completes any MiniQuest, records the unlock and destroys the object.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class Gem : MonoBehaviour {

	public GemType type;

	public GameObject miniMapGraphicPrefab;


	public Sprite miniMapIcon;

	private Camera cutSceneCamera;

	private bl_MiniMapItem mapItem;

	/// <summary>
	/// Degrees per second about the vertical axis; the tween in PickUp overwrites it.
	/// </summary>
	private float speed = 20f;

	void Update() {
		transform.Rotate(Vector3.up * Time.deltaTime * speed);
	}

	#region private

	private void DestroyMiniMapItem() {
		if (mapItem != null) {
			mapItem.DestroyItem(true);
			Destroy(mapItem);
		}
	}

	private void CreateMiniMapItem() {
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

	private void DestroySelf() {
		if (cutSceneCamera) cutSceneCamera.gameObject.SetActive(false);

		if (GetComponent<MiniQuest>())
			GetComponent<MiniQuest>().CompleteMiniQuest();

		Controller.UnlockGem(type);
		Destroy(gameObject);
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
		case GemType.kBlue:
			title = "Blue";
			break;
		case GemType.kGreen:
			title = "Green";
			break;
		case GemType.kRed:
			title = "Red";
			break;
		case GemType.kPink:
			// The kPink type is announced as "Purple".
			title = "Purple";
			break;
		}

		title += " Gem";

		GameController.SharedController().soundManager.PlayGemFoundSound();
		GameController.SharedController().ShowAchNotification(title + " Collected!", 20);

		cutSceneCamera = GameController.SharedController().cutSceneCamera;

		DestroyMiniMapItem();

		// With the default 20, the spin starts at 20 × 20 = 400 degrees per second and eases to 0
		// over four seconds, while DestroySelf is scheduled after two.
		DOTween.To((x) => { speed = x; }, speed * 20f, 0f, 4f);

		if (cutSceneCamera) {
			cutSceneCamera.gameObject.SetActive(true);
			// The camera sits one unit up, lower than the chest's four, to frame the smaller
			// object.
			cutSceneCamera.transform.position = transform.TransformPoint(Vector3.forward + new Vector3(0f, 1f, 0f));
			cutSceneCamera.transform.LookAt(transform);
			Invoke("DestroySelf", 2f);
		}
		else {
			DestroySelf();
		}
	}

	#endregion

}
