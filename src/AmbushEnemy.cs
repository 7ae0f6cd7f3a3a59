/*
 * Sends an ambush enemy away after the given delay and destroys it half that delay later, for
 * example at 15 s and then 7.5 s after.
 */
using UnityEngine;

public class AmbushEnemy : MonoBehaviour
{
	private float delay;

	void OnDestroy()
	{
		CancelInvoke();
	}

	public void Init(float delay)
	{
		this.delay = delay;
		Invoke("GoBack", delay);
	}

	void GoBack()
	{
		if (GetComponent<Enemy>())
		{
			Enemy enemy = GetComponent<Enemy>();
			enemy.RunAway();
			Invoke("RemoveEnemy", delay / 2f);
		}
	}

	void RemoveEnemy()
	{
		Destroy(gameObject);
	}
}
