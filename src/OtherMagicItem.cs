/*
 * A spinning magic ingredient with guarding enemies. If it is already unlocked, it and its guards
 * are removed 0.3 seconds after Start. PickUp disables the collider, plays a sound and speeds up
 * the spin, which then slows to zero over four seconds, while the cut-scene camera frames it.
 * After two seconds, or at once without a camera, DestroySelf unlocks the item, completes its
 * quest and destroys it.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class OtherMagicItem : MonoBehaviour {

	public Enemy[] guardingEnemies;

	public OtherMagicItemType type;

	public GameObject particleEffect;

	private Transform myTransform;

	private Camera cutSceneCamera;

	/// <summary>
	/// Degrees per second; the tween in PickUp overwrites it, starting from 400 with this default.
	/// </summary>
	private float speed = 20f;

	void Start() {
		myTransform = transform;
		Invoke("CheckForAlreadyQuestCompletion", 0.3f);
	}

	private void CheckForAlreadyQuestCompletion() {
		if (GetComponent<MiniQuest>() && Controller.IsOtherMagicItemUnlocked(type)) {
			GetComponent<MiniQuest>().CompleteMiniQuest();

			for (int i = 0; i < guardingEnemies.Length; ++i) {
				guardingEnemies[i].HideMiniMapItem();
				Destroy(guardingEnemies[i].gameObject);
			}

			Destroy(gameObject);
		}
	}

	void Update() {
		myTransform.Rotate(Vector3.up * Time.deltaTime * speed);
	}

	#region private

	private void DestroySelf() {
		if (cutSceneCamera) cutSceneCamera.gameObject.SetActive(false);
		Controller.UnlockOtherMagicItem(type);

		// This call has no presence check, so the object must carry a MiniQuest component.
		GetComponent<MiniQuest>().CompleteMiniQuest();

		Destroy(gameObject);
	}

	#endregion

	#region public 

	public void PickUp() {
		GetComponent<Collider>().enabled = false;
		var title = String.Empty;

		switch (type) {
		case OtherMagicItemType.kCauldronBlue:
			title = "Cauldron";
			break;
		case OtherMagicItemType.kClawRed:
			title = "Claw";
			break;
		case OtherMagicItemType.kFeatherGreen:
			title = "Feather";
			break;
		case OtherMagicItemType.kSeedsPurple:
			title = "Seeds";
			break;
		}

		GameController.SharedController().soundManager.PlayOtherMagicItemSound();

		DOTween.To((x) => { speed = x; }, speed * 20f, 0f, 4f);

		cutSceneCamera = GameController.SharedController().cutSceneCamera;
		
		if (cutSceneCamera) {
			cutSceneCamera.gameObject.SetActive(true);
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
