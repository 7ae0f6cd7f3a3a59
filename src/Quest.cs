using UnityEngine;

/// <summary>
/// A quest of a story, identified by its story number and quest index; completing it hands both
/// to the scene's QuestController.
/// </summary>
public class Quest : MonoBehaviour
{
	public QuestType type;

	public GameObject miniMapGraphicPrefab;

	public Sprite miniMapIcon;

	int storyNumber;
	int questIndex;

	public void Init(int story, int quest, bool shouldEnable)
	{
		storyNumber = story;
		questIndex = quest;
		enabled = shouldEnable;
	}

	protected void CompleteQuest()
	{
		GameController.SharedController().questController.CompleteQuest(storyNumber, questIndex);
	}
}
