using UnityEngine;

/// <summary>
/// Plays the game's one-off sounds at the saved effects volume, and tells looping sounds when that
/// volume changes.
/// </summary>
public class SoundManager : MonoBehaviour
{
	/// <summary>
	/// Raised with the new effects volume.
	/// </summary>
	public System.Action<float> AdjustVolume;

	public AudioClip cubPlayClip;
	public AudioClip wizardClip;
	public AudioClip potionClip;
	public AudioClip nymphClip;
	public AudioClip bookClip;
	public AudioClip chestClip;
	public AudioClip gemFoundClip;
	public AudioClip otherMagicItemClip;
	public AudioClip mushroomClip;
	public AudioClip craftClip;
	public AudioClip buttonClickClip;
	public AudioClip ambushClip;
	public AudioClip clanBossDefeatClip;
	public AudioClip allClanBossesDefeatClip;

	/// <summary>
	/// The volume setting: saves it and tells every listener.
	/// </summary>
	public void ChangeSFXVolume(float volume)
	{
		Controller.SetSFXValue(volume);
		if (AdjustVolume != null)
		{
			AdjustVolume(volume);
		}
	}

	public void PlayCubPlaySound()
	{
		PlayClip(cubPlayClip);
	}

	public void PlayWizardSound()
	{
		PlayClip(wizardClip);
	}

	public void PlayPotionSound()
	{
		PlayClip(potionClip);
	}

	public void PlayNymphSound()
	{
		PlayClip(nymphClip);
	}

	public void PlayBookSound()
	{
		PlayClip(bookClip);
	}

	public void PlayChestSound()
	{
		PlayClip(chestClip);
	}

	public void PlayGemFoundSound()
	{
		PlayClip(gemFoundClip);
	}

	public void PlayOtherMagicItemSound()
	{
		PlayClip(otherMagicItemClip);
	}

	public void PlayMushroomSound()
	{
		PlayClip(mushroomClip);
	}

	public void PlayCraftSound()
	{
		PlayClip(craftClip);
	}

	public void PlayButtonClickSound()
	{
		PlayClip(buttonClickClip);
	}

	public void PlayAmbushSound()
	{
		PlayClip(ambushClip);
	}

	public void PlayClanBossDefeatSound()
	{
		PlayClip(clanBossDefeatClip);
	}

	public void PlayAllClanBossesDefeatSound()
	{
		PlayClip(allClanBossesDefeatClip);
	}


	public void PlayTaskSound(AudioClip clip)
	{
		PlayClip(clip);
	}

	/// <summary>
	/// Each sound has a source of its own while it plays, so one started after it doesn't cut it.
	/// </summary>
	void PlayClip(AudioClip clip)
	{
		AudioSource source = null;
		foreach (AudioSource idle in GetComponents<AudioSource>())
		{
			if (!idle.isPlaying)
			{
				source = idle;
			}
		}
		if (source == null)
		{
			source = gameObject.AddComponent<AudioSource>();
		}
		source.clip = clip;
		source.volume = Controller.GetSFXValue();
		source.Play();
	}
}
