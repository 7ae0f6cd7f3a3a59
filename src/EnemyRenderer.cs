using UnityEngine;

/// <summary>
/// Sits on an enemy's renderer, so a dead enemy leaves the count once it is out of view.
/// </summary>
public class EnemyRenderer : MonoBehaviour
{
	public Enemy parentEnemy;

	void OnBecameInvisible()
	{
		parentEnemy.Remove();
	}
}
