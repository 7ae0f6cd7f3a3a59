using UnityEngine;

/// <summary>
/// Marks a clan's boss: it plays its sound when provoked, its death kills the clan through the Enemy
/// beside it, and it stays hidden once its clan is killed.
/// </summary>
public class EnemyClanBoss : MonoBehaviour
{
	public int clanNumber;
	public AudioClip bossClip;

	public void PlayBossSound()
	{
		GameController.SharedController().soundManager.PlayTaskSound(bossClip);
	}

	public void Killed()
	{
		// Enemy's KillEnemyClan is private, so it is reached by message.
		gameObject.SendMessage("KillEnemyClan", clanNumber);
	}

	public void CheckIfKilled()
	{
		if (Controller.IsEnemyClanKilled(clanNumber))
		{
			gameObject.SetActive(false);
		}
	}
}
