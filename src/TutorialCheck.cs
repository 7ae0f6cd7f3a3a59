/*
 * On each enable, asks the tutorial controller about a tutorial keyed by this object's name,
 * whenever a GameController exists.
 */
using UnityEngine;

public class TutorialCheck : MonoBehaviour
{
    public bool shouldPauseGame;

    void OnEnable()
    {
        if (GameController.SharedController())
        {
            GameController.SharedController().tutorialController.CheckForTutorial(transform.name, shouldPauseGame);
        }
    }
}
