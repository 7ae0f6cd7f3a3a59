/*
 * Lets the player eat a mushroom. While a Player-tagged collider is inside the trigger, that
 * player is told it may eat this mushroom; leaving the trigger cancels this and hides the eat
 * button. Eat adds 1000 to currency and score, plays a sound, removes the minimap icon, completes
 * a matching quest and destroys the mushroom.
 */
using UnityEngine;

public class Mushroom : MonoBehaviour {

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<KTPlayer>().PrepareToEat(this);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<KTPlayer>().PrepareToEat(this);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<KTPlayer>().EatComplete(false, null, this);

            GameController.SharedController().uiController.ShowEatButton(false);
        }
    }

    public void Eat()
    {
        Controller.UpdateCurrency(1000);
        GameController.SharedController().UpdateData(1000, Constants.EnemyType.kEnemyNone, Constants.ExtraType.kExtraNone);
        GameController.SharedController().soundManager.PlayMushroomSound();

        if (GetComponent<bl_MiniMapItem>())
        {
            GetComponent<bl_MiniMapItem>().DestroyItem(true);
            Destroy(GetComponent<bl_MiniMapItem>());
        }

        CheckForEatQuestCompletion();

        Destroy(this.gameObject);
    }

    void CheckForEatQuestCompletion()
    {
        MiniQuest miniQuest = GetComponent<MiniQuest>();
        // Only a MiniQuest of type kAction completes here; other quest types are left unchanged.
        if (miniQuest && miniQuest.Type == QuestType.kAction)
        {
            miniQuest.CompleteMiniQuest();
        }
    }
}
