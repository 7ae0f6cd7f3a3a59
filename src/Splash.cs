/*
 * Loads the wolves cutscene for story 1 while quest 0 of story 1 is incomplete, and otherwise
 * loads the gameplay scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour
{
    void Start()
    {
        Time.timeScale = 1;
        this.LoadGame();
    }

    private void LoadGame()
    {
        Resources.UnloadUnusedAssets();
        //verify quest completion status
        var isQuestCompleted = Controller.IsQuestComplete(1, 0);
        if (!isQuestCompleted)
        {
            Time.timeScale = 1;
            Controller.cutSceneStoryNumber = 1;
            SceneManager.LoadScene("Cutscenes Wolves");
        }
        else
        {
            // A time scale of 0 freezes time-driven updates until other code sets it again.
            Time.timeScale = 0;
            SceneManager.LoadScene("GamePlayScene");
        }
    }
}
