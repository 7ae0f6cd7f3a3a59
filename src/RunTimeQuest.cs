/*
 * Exposes the base quest's CompleteQuest as a public method that other code can call at run time.
 */
using UnityEngine;

public class RunTimeQuest : Quest
{
    public void CompleteActionQuest ()
    {
        CompleteQuest();
    }

}
