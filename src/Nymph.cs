/*
 * A nymph that holds a spinning potion or key and has guarding enemies. PickUp works only once
 * from the idle state. It hides the held object, triggers the action animation, unlocks the potion
 * or key, completes any MiniQuest and announces the item. When NymphModel reports that the
 * animation has ended, the state becomes kFly and the nymph climbs while the cut-scene camera
 * tracks it. DestroySelf runs two seconds after pickup, or earlier if the renderer goes invisible
 * during flight. If the pickup is already unlocked, the nymph and its guards are removed shortly
 * after Awake.
 */
using System;
using UnityEngine;

public class Nymph : MonoBehaviour {

	public string actionAnimKey = "BlowPetals";

	public Enemy[] guardingEnemies; 

	public PickUpType pickUpType;

	public GameObject pickingObj;

	public PotionType potionType;

	public KeyType keyType;

	private Camera cutSceneCamera;

	private NymphState state;

	private Transform myTransform;
	private Animator myAnimator;
	private NymphRenderer myRenderer;

	private const float speed = 20f;

	void Awake() {
		myTransform = transform;
		myAnimator = GetComponentInChildren<Animator>();

		// Helper components are added to the objects that carry the Animator and the Renderer,
		// because animation events and visibility messages reach only scripts on those objects.
		var model = myAnimator.gameObject.AddComponent<NymphModel>();
		model.onBlowPetalsCompleteAction += OnBlowPetalsComplete;

		myRenderer = GetComponentInChildren<Renderer>().gameObject.AddComponent<NymphRenderer>();
		myRenderer.onBecameInvisibleAction += OnRendererBecomeInvisible;

		Invoke("CheckForAlreadyQuestCompletion", 0.3f);
	}

	private void CheckForAlreadyQuestCompletion() {
		if (GetComponent<MiniQuest>()) {

			if (pickUpType == PickUpType.kPotion) {
				if (Controller.IsPotionUnlocked(potionType)) {
					GetComponent<MiniQuest>().CompleteMiniQuest();

					for (int i = 0; i < guardingEnemies.Length; ++i) {
						guardingEnemies[i].HideMiniMapItem();
						Destroy(guardingEnemies[i].gameObject);
					}


					Destroy(gameObject);
				}
			}
			else if (pickUpType == PickUpType.kKey) {
				if (Controller.IsKeyUnlocked(keyType)) {
					GetComponent<MiniQuest>().CompleteMiniQuest();

					for (int i = 0; i < guardingEnemies.Length; ++i) {
						guardingEnemies[i].HideMiniMapItem();
						Destroy(guardingEnemies[i].gameObject);
					}


					Destroy(gameObject);
				}
			}

		}
	}

	void Update() {
		if (state == NymphState.kFly) {
			// Climbs at 20 × 0.75 = 15 units per second.
			myTransform.Translate(myTransform.up * Time.deltaTime * speed * 0.75f);
			
			if (cutSceneCamera) {
				cutSceneCamera.transform.LookAt(transform);
			}
		}
		else {
			// The held object spins at 20 degrees per second until flight begins.
			pickingObj.transform.Rotate(Vector3.up * Time.deltaTime * speed);
		}
	}

	#region callbacks

	private void OnBlowPetalsComplete(NymphModel model) {
		model.onBlowPetalsCompleteAction -= OnBlowPetalsComplete;

		state = NymphState.kFly;
	}

	private void OnRendererBecomeInvisible(NymphRenderer renderer) {
		// Going out of view before flight, such as during the idle or animation state, must not
		// remove the nymph.
		if (state == NymphState.kFly) {
			DestroySelf();
		}
	}

	#endregion

	#region private

	private void DestroySelf() {
		myRenderer.onBecameInvisibleAction -= OnRendererBecomeInvisible;

		if (cutSceneCamera) cutSceneCamera.gameObject.SetActive(false);

		Destroy(gameObject);
	}

	#endregion



	#region public

	public void PickUp() {
		// The state check makes every PickUp call after the first do nothing.
		if (state == NymphState.kNone) {
			pickingObj.SetActive(false);
			state = NymphState.kBlowPetals;
			myAnimator.SetTrigger(actionAnimKey);

			if (GetComponent<MiniQuest>()) {
				GetComponent<MiniQuest>().CompleteMiniQuest();
			}

			var title = String.Empty;

			if (pickUpType == PickUpType.kPotion) {
				Controller.UnlockPotion(potionType);

				switch (potionType) {
				case PotionType.kBlack:
					title = "Black";
					break;
				case PotionType.kBlue:
					title = "Blue";
					break;
				case PotionType.kGreen:
					title = "Green";
					break;
				case PotionType.kRed:
					title = "Red";
					break;
				}

				title += " Potion";
			}
			else if (pickUpType == PickUpType.kKey) {
				Controller.UnlockKey(keyType);

				switch (keyType) {
				case KeyType.kBlue:
					title = "Blue";
					break;
				case KeyType.kGold:
					title = "Gold";
					break;
				case KeyType.kGreen:
					title = "Green";
					break;
				case KeyType.kSilver:
					title = "Silver";
					break;
				}

				title += " Key";
			}

			GameController.SharedController().soundManager.PlayPotionSound();
			GameController.SharedController().soundManager.PlayNymphSound();
			GameController.SharedController().ShowAchNotification(title + " Collected!", 20);

			cutSceneCamera = GameController.SharedController().cutSceneCamera;

			// Without a cut-scene camera the nymph is destroyed at once, before the animation can
			// finish and start the flight.
			if (cutSceneCamera) {
				cutSceneCamera.gameObject.SetActive(true);
				cutSceneCamera.transform.position = transform.TransformPoint(Vector3.forward + new Vector3(0f, 4f, 3f));
				cutSceneCamera.transform.LookAt(transform);
				Invoke("DestroySelf", 2f);
			}
			else {
				DestroySelf();
			}
		}
	}

	#endregion

}
