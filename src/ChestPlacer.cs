/*
 * Hides a chest until every listed enemy has died, then shows it. If the chest is already
 * unlocked, the enemies are deactivated and its quest is completed instead.
 */
using UnityEngine;

public class ChestPlacer : MonoBehaviour {

	public Enemy[] enemies;

	public Chest chest;

	private int maxEnemiesCount;
	private int deadEnemiesCount;

	void Start() {
		chest.gameObject.SetActive(false);

		if (Controller.IsChestUnlocked(chest.type)) {
			for (int i = 0; i < enemies.Length; ++i) {
				enemies[i].gameObject.SetActive(false);
			}

			if (chest.GetComponent<MiniQuest>()) {
				chest.GetComponent<MiniQuest>().CompleteMiniQuest();
			}

		}
		else {
			maxEnemiesCount = enemies.Length;

			for (int i = 0; i < enemies.Length; ++i) {
				enemies[i].onDeath += OnEnemyDeath;
			}
		}
	}

	void OnDestroy() {
		for (int i = 0; i < enemies.Length; ++i) {
			enemies[i].onDeath -= OnEnemyDeath;
		}
	}

	private void OnEnemyDeath(Enemy enemy) {
		enemy.onDeath -= OnEnemyDeath;

		++deadEnemiesCount;

		// Each enemy unsubscribes on its first death, so it counts only once. With an empty array
		// this never matches and the chest stays hidden.
		if (deadEnemiesCount == maxEnemiesCount) {
			PlaceChest();
		}
	}

	private void PlaceChest() {
		chest.Show();
	}

}
