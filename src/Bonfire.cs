/*
 * Claimable bonfire that marks itself on the minimap until it is touched. On the first touch it
 * lights its fire, plays a one-shot start sound and then a looping 3D sound, shows a short
 * cutscene view and unlocks its spawn point. If the spawn point is already unlocked when the scene
 * starts and a MiniQuest is attached, the quest is completed and the object is removed at once.
 */
using UnityEngine;

public class Bonfire : MonoBehaviour
{
	public int spawnPointNumber;
	public GameObject fireObj;
	public AudioClip bonFireStartClip;
	public AudioClip bonFireLoopClip;

	public GameObject miniMapGraphicPrefab;
	public Sprite miniMapIcon;

	private Camera cutSceneCamera;
	private bl_MiniMapItem mapItem;
	
	private AudioSource loopSource;
	private bool isTouched;

	void Start()
	{
		fireObj.SetActive(false);
		CreateMiniMapItem();
		
		// Without a MiniQuest the bonfire stays in the scene even when its spawn point is already
		// unlocked.
		if (GetComponent<MiniQuest>() && Controller.IsSpawnPointUnlocked(spawnPointNumber))
		{
			GetComponent<MiniQuest>().CompleteMiniQuest();
			DestroyMiniMapItem();
			Destroy(gameObject);
		}
	}

	void DestroyMiniMapItem()
	{
		if (mapItem != null)
		{
			mapItem.DestroyItem(true);
			Destroy(mapItem);
		}
	}

	void CreateMiniMapItem()
	{
		if (miniMapGraphicPrefab != null && miniMapIcon != null)
		{
			mapItem = gameObject.AddComponent<bl_MiniMapItem>();
			mapItem.GraphicPrefab = miniMapGraphicPrefab;
			mapItem.Icon = miniMapIcon;
			mapItem.Size = 15;
			mapItem.OffScreen = false;
			mapItem.isInteractable = false;
			mapItem.BorderOffScreen = 0.01f;
			mapItem.OffScreenSize = 10;
			mapItem.m_Effect = ItemEffect.None;
		}
	}

	void CompleteQuest()
	{
		if (cutSceneCamera)
		{
			cutSceneCamera.gameObject.SetActive(false);
		}

		if (GetComponent<MiniQuest>())
		{
			GetComponent<MiniQuest>().CompleteMiniQuest();
		}
		
		Controller.UnlockSpawnPoint(spawnPointNumber);
	}
	
	void PlayLoopingSound()
	{
		loopSource = GetAudioSource(bonFireLoopClip, true, true);
		loopSource.Play();
		// Registering here lets later volume changes from the sound manager reach the looping
		// source.
		GameController.SharedController().soundManager.AdjustVolume += AdjustVolume;
	}
	
	void AdjustVolume(float volume)
	{
		if (loopSource)
		{
			loopSource.volume = volume;
		}
	}
	
	AudioSource GetAudioSource(AudioClip clip, bool isLoop, bool is3D)
	{
		AudioSource source = gameObject.AddComponent<AudioSource>();
	    source.clip = clip;
	    source.volume = Controller.GetSFXValue();
		source.loop = isLoop;
		source.rolloffMode = AudioRolloffMode.Linear;
		source.maxDistance = 50f;
		source.playOnAwake = false;

		if (is3D)
		{
			// A spatialBlend of 1 makes the sound fully 3D, so the linear rolloff fades it out by
			// 50 units; the 2D start clip ignores distance.
			source.spatialBlend = 1f;
		}

		return source;
	}

	public void TouchBoneFire()
	{
		if (!isTouched)
		{
			isTouched = true;
			
			GameController.SharedController().ShowAchNotification("Territory Claimed!", 20);

			cutSceneCamera = GameController.SharedController().cutSceneCamera;
			
			fireObj.SetActive(true);
			AudioSource source = GetAudioSource(bonFireStartClip, false, false);
			source.Play();
			// The start source is removed when its clip ends, which is the same moment the loop
			// begins.
			Destroy(source, source.clip.length);
			Invoke("PlayLoopingSound", source.clip.length);
			
			DestroyMiniMapItem();
			
			if (cutSceneCamera)
			{
				cutSceneCamera.gameObject.SetActive(true);
				// Vector3.forward plus (0, 4, 1) is the local point (0, 4, 2): two units ahead of
				// the bonfire and four up, then turned to face it.
				cutSceneCamera.transform.position = transform.TransformPoint(Vector3.forward + new Vector3(0f, 4f, 1f));
				cutSceneCamera.transform.LookAt(transform);
				// The cutscene view is held for 2 s before CompleteQuest hides it and unlocks the
				// spawn point.
				Invoke("CompleteQuest", 2f);
			}
			else
			{
				CompleteQuest();
			} 
		}
	}
}
