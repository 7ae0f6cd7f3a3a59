/*
 * Counts completions of the SubMiniQuest components on this object and its children. Once all of
 * them have reported, it completes the MiniQuest on the same object.
 */
using UnityEngine;

public class SubMiniQuestCounter : MonoBehaviour 
{
    SubMiniQuest[] subMiniQuests;

    int totalSubMiniQuests;
    int completedSubMiniQuests;

	void Start () 
	{
        subMiniQuests = gameObject.GetComponentsInChildren<SubMiniQuest>();

        for(int i = 0; i < subMiniQuests.Length; i++)
        {
            subMiniQuests[i].onSubMiniQuestComplete += MiniQuestComplete;
        }

        totalSubMiniQuests = subMiniQuests.Length;
	}

    void MiniQuestComplete (SubMiniQuest subMiniQuest)
    {
        // Unsubscribing means each sub quest is counted once, so repeated calls from the same sub
        // quest cannot push the count to the total early.
        subMiniQuest.onSubMiniQuestComplete -= MiniQuestComplete;
        completedSubMiniQuests++;
        if(completedSubMiniQuests == totalSubMiniQuests)
        {
            // All sub mini quests are done.
            GetComponent<MiniQuest>().CompleteMiniQuest ();
        }
    }
}
