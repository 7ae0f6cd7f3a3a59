using UnityEngine;

/// <summary>
/// Marks a boss: it plays its sound when provoked, is saved as killed, and stays hidden once killed.
/// </summary>
public class EnemyBoss : MonoBehaviour
{
	public Constants.EnemyBossType bossType;
	public AudioClip bossClip;

	private AudioSource bossSource;

	public void PlayBossSound()
	{
		if (bossSource == null)
		{
			bossSource = gameObject.AddComponent<AudioSource>();
			bossSource.clip = bossClip;
			bossSource.playOnAwake = false;
		}
		bossSource.volume = Controller.GetSFXValue();
		bossSource.Play();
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
