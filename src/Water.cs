/*
 * Animation events call StartDrink, which completes the action quest on the parent that matches
 * the quest controller's current story and index.
 */
using UnityEngine;

public class Water : MonoBehaviour
{
    public void StartDrink()
    {
        //when water animation finishes (determined via animation events)
        //we proceed to the next interaction or quest
        var questScripts = transform.parent.GetComponents<SceneQuest>();
        var storyNumber = GameController.SharedController().questController.sceneQuestStoryNumber;
        var questIndex = GameController.SharedController().questController.sceneQuestIndex;

        foreach (var questScript in questScripts)
        {
            var enableThisScript = questScript.type == QuestType.kAction &&
                                   questScript.externalStoryNumber == storyNumber &&
                                   questScript.externalQuestIndex == questIndex;
            
            // Every quest script on the parent is enabled or disabled here, so only matching ones
            // stay active, and each match is completed.
            questScript.enabled = enableThisScript;
            if(enableThisScript)
                questScript.CompleteActionQuest();
        }
    }

    public void EndDrink()
    {
    }
}
