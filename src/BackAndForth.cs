/*
 * Moves a UI element between its starting anchored position and pointB in an endless linear loop.
 * It shows the element for four seconds only in story 1 while the quest number to set up is below
 * 3, and otherwise keeps it hidden.
 */
using DG.Tweening;
using UnityEngine;

public class BackAndForth : MonoBehaviour
{
    public QuestController questController;

    public Vector3 pointB;
    
    // Start is called before the first frame update
    void Start()
    {
        var myRect = GetComponent<RectTransform>();
        var pointA = myRect.anchoredPosition;
        var speed = .5f;
        
        Sequence mySequence = DOTween.Sequence();
        mySequence
                .Append(myRect.DOAnchorPos(pointB, speed))
                .Append(myRect.DOAnchorPos(pointA, speed))
                .SetEase(Ease.Linear)
                .SetLoops(-1);

        this.Deactivate();
        var currentStoryNumber = questController.GetCurrentStoryNumber();
        var questIndex = questController.GetQuestNumberToSetup();
        if(currentStoryNumber == 1 && questIndex < 3)
            this.Activate();
    }

    private void Activate()
    {
        this.enabled = true;
        this.gameObject.SetActive(true);
        Invoke("Deactivate", 4);
    }

    private void Deactivate()
    {
        this.enabled = false;
        this.gameObject.SetActive(false);
    }
}
