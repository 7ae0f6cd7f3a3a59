using UnityEngine;

/// <summary>
/// One objective of a quest. Objectives are not saved: each objective's object completes it again
/// at load. The quest completes once every objective of it in the scene is done.
/// </summary>
public class MiniQuest : MonoBehaviour
{
	public int storyNumber;
	public int questIndex;
	public QuestType type;
	public bool checkCompletionAtStart;

	/// <summary>
	/// Raised shortly after Start when this objective's quest is already complete.
	/// </summary>
	public System.Action<MiniQuest> onMiniQuestCompleteAtStart;

	bool isCompleted;

	public QuestType Type
	{
		get { return type; }
	}

	void Start()
	{
		// Delayed as the collectables delay their own checks, so the other objects have started.
		Invoke("CheckForAlreadyQuestCompletion", 0.3f);
	}

	void CheckForAlreadyQuestCompletion()
	{
		if (Controller.IsQuestComplete(storyNumber, questIndex) && onMiniQuestCompleteAtStart != null)
		{
			onMiniQuestCompleteAtStart(this);
		}
	}

	public void CompleteMiniQuest()
	{
		isCompleted = true;
		// Hidden objectives count too, as a chest kept hidden until its guards die.
		foreach (MiniQuest miniQuest in FindObjectsOfType<MiniQuest>(true))
		{
			if (miniQuest.storyNumber == storyNumber && miniQuest.questIndex == questIndex && !miniQuest.isCompleted)
			{
				return;
			}
		}
		GameController.SharedController().questController.CompleteQuest(storyNumber, questIndex);
	}
}
