using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lists every enemy in play and keeps up to maxEnemies wild ones around the player, reusing the
/// ones that left the count before making new ones from enemyPrefabs.
/// </summary>
public class EnemyGenerator : MonoBehaviour
{
	private const float generationTime = 1f;

	public Enemy[] enemyPrefabs;
	public int maxEnemies = 10;
	public float placementDifference = 60f;
	public LayerMask enemyPlacementLayer;
	public List<Enemy> enemies = new List<Enemy>();

	private List<Enemy> pool = new List<Enemy>();

	#region "Unity Functions"

	void Start()
	{
		InvokeRepeating("GenerateEnemy", generationTime, generationTime);
	}

	#endregion

	#region Misc Functions

	void GenerateEnemy()
	{
		enemies.RemoveAll(enemy => enemy == null);
		if (enemies.FindAll(enemy => !enemy.isColliderTriggerEnemy).Count >= maxEnemies)
		{
			return;
		}

		// A random side of the player, high up so Init's downward ray finds the ground, as
		// AmbushController does.
		Vector3 position = GameController.SharedController().player.transform.position +
			Quaternion.Euler(0f, Random.Range(0f, 360f), 0f) * Vector3.forward * placementDifference;
		position.y = 180f;

		// Eaten enemies stay hidden for good, and a ragdoll has destroyed its Rigidbody, so
		// neither is reused: they leave the pool and the scene.
		pool.RemoveAll(enemy => enemy == null);
		foreach (Enemy enemy in pool.FindAll(enemy => !enemy.gameObject.activeSelf || enemy.GetComponent<Rigidbody>() == null))
		{
			pool.Remove(enemy);
			Destroy(enemy.gameObject);
		}
		Enemy newEnemy;
		if (pool.Count > 0)
		{
			newEnemy = pool[0];
			pool.RemoveAt(0);
			newEnemy.transform.position = position;
		}
		else
		{
			newEnemy = Instantiate(enemyPrefabs[Random.Range(0, enemyPrefabs.Length)], position, Quaternion.identity);
		}

		AddEnemy(newEnemy);
		newEnemy.Reset();
		newEnemy.Init();
	}

	#endregion

	#region Public Functions

	public void AddEnemy(Enemy enemy)
	{
		enemies.Add(enemy);
	}

	/// <summary>
	/// Takes the enemy out of play; a generated one goes back to the pool for reuse.
	/// </summary>
	public void RemoveEnemy(Enemy enemy)
	{
		enemies.Remove(enemy);
		if (!enemy.isColliderTriggerEnemy && !pool.Contains(enemy))
		{
			pool.Add(enemy);
		}
	}

	#endregion
}
