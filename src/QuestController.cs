using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the scene's quests in order: the lowest story, then the lowest quest index, among the
/// scene's SceneQuests that are not complete yet.
/// </summary>
public class QuestController : MonoBehaviour
{
	/// <summary>
	/// The quest being played.
	/// </summary>
	public int sceneQuestStoryNumber;
	public int sceneQuestIndex;

	bool isSetUp;

	void Start()
	{
		SetupQuest();
	}

	public int GetCurrentStoryNumber()
	{
		int story, quest;
		FindNextQuest(out story, out quest);
		return story;
	}

	public int GetQuestNumberToSetup()
	{
		int story, quest;
		FindNextQuest(out story, out quest);
		return quest;
	}

	/// <summary>
	/// Saves the quest, removes its SceneQuests and sets up the next one.
	/// </summary>
	public void CompleteQuest(int story, int quest)
	{
		Controller.CompleteQuest(story, quest);
		foreach (SceneQuest sceneQuest in FindObjectsOfType<SceneQuest>())
		{
			if (sceneQuest.externalStoryNumber == story && sceneQuest.externalQuestIndex == quest)
			{
				Destroy(sceneQuest);
			}
		}
		StartCoroutine(SetupQuestNextFrame());
	}

	/// <summary>
	/// The destroyed SceneQuests clear their indicators' markers at the end of the frame; the next
	/// quest marks them after that, as one indicator may serve both.
	/// </summary>
	IEnumerator SetupQuestNextFrame()
	{
		yield return null;
		SetupQuest();
	}

	void SetupQuest()
	{
		int story, quest;
		FindNextQuest(out story, out quest);
		// The quest being played is not set up again when another one completes: Init would mark
		// its indicators a second time, and a marker would outlive the quest.
		if (isSetUp && story == sceneQuestStoryNumber && quest == sceneQuestIndex)
		{
			return;
		}
		isSetUp = true;
		sceneQuestStoryNumber = story;
		sceneQuestIndex = quest;
		foreach (SceneQuest sceneQuest in FindObjectsOfType<SceneQuest>())
		{
			if (sceneQuest.externalStoryNumber == sceneQuestStoryNumber && sceneQuest.externalQuestIndex == sceneQuestIndex)
			{
				sceneQuest.Init();
			}
		}
		// A RunTimeQuest completes the quest being played.
		foreach (RunTimeQuest runTimeQuest in FindObjectsOfType<RunTimeQuest>(true))
		{
			runTimeQuest.Init(sceneQuestStoryNumber, sceneQuestIndex, true);
		}
	}

	/// <summary>
	/// The lowest story, then the lowest quest, among the incomplete SceneQuests; 0 and 0 when
	/// there is none.
	/// </summary>
	void FindNextQuest(out int story, out int quest)
	{
		story = 0;
		quest = 0;
		bool found = false;
		foreach (SceneQuest sceneQuest in FindObjectsOfType<SceneQuest>())
		{
			int s = sceneQuest.externalStoryNumber;
			int q = sceneQuest.externalQuestIndex;
			if (!Controller.IsQuestComplete(s, q) && (!found || s < story || (s == story && q < quest)))
			{
				story = s;
				quest = q;
				found = true;
			}
		}
	}
}
