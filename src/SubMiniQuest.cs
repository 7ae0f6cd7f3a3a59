/*
 * Raises onSubMiniQuestComplete with itself when CompleteSubMiniQuest is called; with no
 * subscribers the call does nothing.
 */
using UnityEngine;

public class SubMiniQuest : MonoBehaviour 
{
	void Start () 
	{
	
	}

    public System.Action<SubMiniQuest> onSubMiniQuestComplete;

    public void CompleteSubMiniQuest ()
    {
        if(onSubMiniQuestComplete != null)
        {
            onSubMiniQuestComplete(this);
        }
    }
}
