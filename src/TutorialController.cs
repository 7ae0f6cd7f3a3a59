using UnityEngine;

/// <summary>
/// Shows each tutorial once: the first time its key is checked, its text appears in a new
/// TutorialView, optionally with the game paused until the view's button is pressed.
/// </summary>
public class TutorialController : MonoBehaviour
{
	public TutorialData[] tutorials;

	public TutorialView tutorialViewPrefab;

	public Transform tutorialParent;

	public void CheckForTutorial(string key, bool shouldPauseGame)
	{
		string seenKey = "Tutorial_" + key;
		if (KTPlayerPrefs.GetInt(seenKey) == 1)
		{
			return;
		}

		foreach (TutorialData tutorial in tutorials)
		{
			if (tutorial.key == key)
			{
				KTPlayerPrefs.SetInt(seenKey, 1);

				TutorialView view = Instantiate(tutorialViewPrefab);
				view.transform.SetParent(tutorialParent);
				if (shouldPauseGame)
				{
					float timeScale = Time.timeScale;
					Time.timeScale = 0;
					view.onButtonAction = () => Time.timeScale = timeScale;
				}
				view.Init(tutorial.value, "OK");
				return;
			}
		}
	}
}
