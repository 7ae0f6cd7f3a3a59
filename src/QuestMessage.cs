/*
 * QuestDetails just pairs a title with a details string. QuestMessage shows its message through
 * the shared GameController showDelay seconds after each enable, but only the first time, because
 * isMessageShown is never reset.
 */
using UnityEngine;

public class QuestDetails
{
    public string questTitle;
    public string questDetails;

    public QuestDetails (string title, string details)
    {
        questTitle = title;
        questDetails = details;
    }
}

public class QuestMessage : MonoBehaviour 
{
    public string message;
    public float showDelay;
    public float messageDuration;

    private bool isMessageShown;

    void OnEnable ()
    {
        Invoke("ShowMessage", showDelay);
    }

    void ShowMessage ()
    {
        if(!isMessageShown)
        {
             isMessageShown = true;
             // The duration is passed as a count of 0.25 steps, truncated by the cast: 2.0 gives
             // 8, and 0.3 gives 1.
             GameController.SharedController().ShowAchNotification(message, (int) (messageDuration / 0.25f));
        }
    }
}
