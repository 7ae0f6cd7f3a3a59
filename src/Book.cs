/*
 * A collectible book that spins in place. On pickup it unlocks its type, completes its MiniQuest,
 * shows a notification and slows its spin. It also shows a cut-scene camera for two seconds, if
 * one exists, before destroying itself. If the book is already unlocked shortly after start, it
 * completes the quest, removes its enemies and disappears at once.
 */
using DG.Tweening;
using UnityEngine;

public class Book : MonoBehaviour
{
    public Enemy[] enemies;
    public BookType type;
    public GameObject particleEffect;
    Transform myTransform;
    Camera cutSceneCamera;
    float speed = 20;
    void Start()
    {
        myTransform = transform;

        // The unlock check runs 0.3 seconds after Start rather than inside it.
        Invoke("CheckForAlreadyQuestCompletion", 0.3f);
    }

    void CheckForAlreadyQuestCompletion()
    {
        // Needs both a MiniQuest component and an unlocked book; null entries in enemies are
        // skipped below.
        if (GetComponent<MiniQuest>() && Controller.IsBookUnlocked(type))
        {
            GetComponent<MiniQuest>().CompleteMiniQuest();

            if (enemies.Length > 0)
            {

                foreach (Enemy enemy in enemies)
                {
                    if (enemy)
                    {
                        enemy.HideMiniMapItem();
                        Destroy(enemy.gameObject);
                    }
                }
            }

            Destroy(gameObject);
        }
    }

    void Update()
    {
        myTransform.Rotate(Vector3.up * Time.deltaTime * speed);
    }

    void DestroySelf()
    {
        if (cutSceneCamera)
            cutSceneCamera.gameObject.SetActive(false);

        Destroy(gameObject);
    }
    public void PickUp()
    {
        // Disabling the collider first keeps further collisions from reaching the book while the
        // cut scene plays.
        GetComponent<Collider>().enabled = false;

        Controller.UnlockBook(type);
        GetComponent<MiniQuest>().CompleteMiniQuest();

        string name = string.Empty;
        switch (type)
        {
            case BookType.kBlack: name = "Black"; break;
            case BookType.kBlue: name = "Blue"; break;
            case BookType.kGreen: name = "Green"; break;
            case BookType.kOrange: name = "Orange"; break;
        }
        name += " Book";

        GameController.SharedController().soundManager.PlayBookSound();

		GameController.SharedController().ShowAchNotification( name + " Collected!", 20);

        // Spin speed jumps to twenty times its value (20 becomes 400) and eases to 0 over 4
        // seconds.
        DOTween.To((float x) => { speed = x; }, speed * 20, 0, 4);

        cutSceneCamera = GameController.SharedController().cutSceneCamera;
        if (cutSceneCamera)
        {
            cutSceneCamera.gameObject.SetActive(true);
            // TransformPoint of (0, 1, 1) puts the camera one unit in front of and one unit above
            // the book.
            cutSceneCamera.transform.position = transform.TransformPoint(Vector3.forward + new Vector3(0f, 1f, 0f));
            cutSceneCamera.transform.LookAt(transform);

            // DestroySelf also switches this camera off again.
            Invoke("DestroySelf", 2f);
        }
        else
        {
            DestroySelf();
        }
    }
}
