/*
 * Keeps a gem hidden until every listed enemy has died, then calls its Show. If the gem is already
 * unlocked, the enemies are deactivated and its quest is completed.
 */
using UnityEngine;

public class GemPlacer : MonoBehaviour {

	public Gem gem;

	public Enemy[] enemies;

	private int maxEnemiesCount;
	private int deadEnemiesCount;

	void Start() {
		gem.gameObject.SetActive(false);

		if (Controller.IsGemUnlocked(gem.type)) {
			for (int i = 0; i < enemies.Length; ++i) {
				enemies[i].gameObject.SetActive(false);
			}
			if (gem.GetComponent<MiniQuest>()) {
				gem.GetComponent<MiniQuest>().CompleteMiniQuest();
			}
		}
		else {
			maxEnemiesCount = enemies.Length;

			for (int i = 0; i < enemies.Length; ++i) {
				enemies[i].onDeath += OnEnemyDeath;
			}
		}
	}

	private void OnEnemyDeath(Enemy enemy) {
		// Removing the handler per enemy means each death counts once toward enemies.Length.
		enemy.onDeath -= OnEnemyDeath;

		++deadEnemiesCount;

		if (deadEnemiesCount == maxEnemiesCount) {
			PlaceGem();
		}
	}

	private void PlaceGem() {
		gem.Show();
	}

}
