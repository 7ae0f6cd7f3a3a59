/*
 * Frees unused assets when the scene starts, then plays the Cinema Director cutscene whose story
 * number matches Controller.cutSceneStoryNumber. If no entry matches, it loads "GamePlayScene"
 * instead.
 */
using UnityEngine;
using CinemaDirector;
using UnityEngine.SceneManagement;
using System;

[Serializable]
public class CutSceneCharacterGroup
{
    public int storyNumber;
    public CutSceneMessage[] messages;
    public CutSceneMessage middleMessage;
    public AudioClip middleMessageClip;
    public CutSceneCharacter[] characters;
    public AudioClip soundClip;
}

[Serializable]
public class CutSceneMessage
{
    public String message;
    public float showDelay;
}

public class DirectorCutSceneController : MonoBehaviour
{
    public CutSceneGroup[] cutScenes;

    // Start is called before the first frame update
    void Start()
    {
        Resources.UnloadUnusedAssets();
        PlayCutScene();
    }

    private void PlayCutScene()
    {
        int storyNumber = Controller.cutSceneStoryNumber;
        CutSceneGroup cutSceneGroup = null;
        // The first entry with a matching storyNumber wins and later duplicates are ignored; for
        // story 3 with entries numbered [1, 3, 3], the second entry plays.
        for (int i = 0; i < cutScenes.Length; i++)
        {
            if(storyNumber==cutScenes[i].storyNumber)
            {
                cutSceneGroup = cutScenes[i];
                break;
            }
        }
        if(cutSceneGroup !=null)
        {
            cutSceneGroup.cutScene.Play();
        }
        else
        {
            // A story number with no cutscene entry goes straight to gameplay.
            SceneManager.LoadScene("GamePlayScene");
        }
    }
}

[Serializable]
public class CutSceneGroup
{
    public int storyNumber;
    public Cutscene cutScene;
}
