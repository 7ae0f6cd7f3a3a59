using UnityEngine;

/// <summary>
/// Marks a boss: it plays its sound when provoked, is saved as killed, and stays hidden once killed.
/// </summary>
public class EnemyBoss : MonoBehaviour
{
	public Constants.EnemyBossType bossType;
	public AudioClip bossClip;

	public void PlayBossSound()
	{
		GameController.SharedController().soundManager.PlayTaskSound(bossClip);
	}

	public void Killed()
	{
		Controller.KillBoss(bossType);
	}

	public void CheckIfKilled()
	{
		if (Controller.IsBossKilled(bossType))
		{
			gameObject.SetActive(false);
		}
	}
}
