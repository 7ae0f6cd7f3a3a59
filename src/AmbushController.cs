/*
 * Periodically spawns a random enemy prefab near the player as an ambush, but only when the game's
 * ambush setting is on. Start sets up a repeating timer. Each time it fires, an enemy is
 * instantiated, announced and dropped onto the ground behind the player, and an AmbushEnemy is
 * attached that later sends it away. OnDestroy cancels the timer.
 */
using System;
using UnityEngine;

public class AmbushController : MonoBehaviour
{
	public Enemy[] ambushEnemyPrefabs;
	public float ambushStartingTimeRange = 1f;
	public float ambushEndingTimeRange = 3f;
	public float runAwayDelayInSeconds = 15f;

	void Start()
	{
		if (Controller.IsAmbushEnabled())
		{
			ScheduleAmbush();
		}
	}

	void OnDestroy()
	{
		CancelInvoke();
	}

	public void ScheduleAmbush()
	{
		// The integer overload of Range excludes 15, so 0-14 splits into three equal bands of
		// five; with the default values they give 1, 2 or 3 minutes.
		int probability = UnityEngine.Random.Range(0, 15);
		float delayInMinutes = ambushStartingTimeRange;
		
		if (probability < 5)
		{
			delayInMinutes = ambushStartingTimeRange;
		}
		else if (probability < 10)
		{
			delayInMinutes = ambushEndingTimeRange - ambushStartingTimeRange;
		}
		else
		{
			delayInMinutes = ambushEndingTimeRange;
		}
		
		// The interval picked here stays fixed for the whole repeat; for example, 2 minutes fires
		// first at 120 s and then every 120 s.
		InvokeRepeating("CreateAmbush", delayInMinutes * 60f, delayInMinutes * 60f);
	}

	void CreateAmbush()
	{
		Enemy enemy = Instantiate(ambushEnemyPrefabs[UnityEngine.Random.Range(0, ambushEnemyPrefabs.Length)]);
		enemy.isColliderTriggerEnemy = true;
		enemy.canColliderTriggerEnemyBeAttacked = true;
		
		string ambushText = "Ambush Attack";
		
		if (enemy.canFly)
		{
			ambushText = "Bird Ambush Attack";
		}
		
		GameController.SharedController().ShowAchNotification(ambushText, 12);
		GameController.SharedController().soundManager.PlayAmbushSound();
		
		float xInversion = -0.5f;
		float placementDifference = GameController.SharedController().enemyGenerator.placementDifference * 0.5f;

		// The local offset (-0.5, 0, -1) scaled by half the generator's spacing places the enemy
		// behind the player and to its left.
		Vector3 newPos = GameController.SharedController().player.transform.TransformPoint(new Vector3(xInversion, 0f, -1f) * placementDifference);
		
		newPos.y = 180f;
		enemy.transform.position = newPos;
		
		RaycastHit hit;
		// Starting at height 180 and casting straight down lands the enemy on whatever collider
		// lies below; with no hit it stays at 180.
		if (Physics.Raycast(newPos, Vector3.down, out hit))
		{
			enemy.transform.position = hit.point;
		} 
		else
		{
			enemy.transform.position = newPos;
		}
		
		AmbushEnemy ambushEnemy = enemy.gameObject.AddComponent<AmbushEnemy>();
		ambushEnemy.Init(runAwayDelayInSeconds);
		GameController.SharedController().player.CheckForEnablingCallButton();
	}
}
