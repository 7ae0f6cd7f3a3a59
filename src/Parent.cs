/*
 * Drives a family member that sits until the player touches it, then plays a short scripted scene.
 * Play hides the game UI and hands the camera to a spline move with a look-at. Four seconds later,
 * ReturnToNormalRoutine restores the camera and UI, moves the object to the Family layer and
 * completes a quest. The state field moves from neutral to becoming family to became family, so
 * each step runs once. After that, the object is destroyed when its first renderer leaves view.
 */
using UnityEngine;

public class Parent : MonoBehaviour {

	const float walkSpeed 					= 100.0f;
	const float runSpeed 					= 250.0f;
	
	public GameObject model;

    public Renderer[] myRenderer;
	public int parentIndex = 0;
	
	private Animator myAnimator;
	private FamilyInteractionState state;

	// Use this for initialization
	void Start () 
    {
		myAnimator = model.GetComponent<Animator>();

        if (myRenderer.Length > 0)
        {
            // The helper is added to the renderer's object because Unity sends OnBecameInvisible
            // only to scripts on an object that has the renderer.
            ParentRenderer parentRenderer = myRenderer[0].gameObject.AddComponent<ParentRenderer>();
            parentRenderer.OnGotInvisible = () => 
            {
                if (state == FamilyInteractionState.kBecameFamily)
                {
                    Destroy(this.gameObject);
                }
            };
        }

        Invoke("Sit", 0.25f);
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Removing the sphere collider stops further trigger events from this object after the
            // first contact.
            Destroy(this.GetComponent<SphereCollider>());
            Play();
        }
    }
	
    void Sit()
    {
        myAnimator.SetTrigger("Sit");
    }

	void Play()
	{	
        if (state == FamilyInteractionState.kNeutral)
        {
            state = FamilyInteractionState.kBecomingFamily;
            GameController.SharedController().uiController.DisableGameUI();
            Camera.main.GetComponent<KTCamera>().enabled = false;
            myAnimator.SetTrigger("JumpAndPlay");
            GameController.SharedController().player.JumpAndPlay();

            GameController.SharedController().StopJoystickMovement();

            Camera.main.GetComponent<SWS.splineMove>().StartMove();
            Camera.main.GetComponent<SWS.splineMove>().pathContainer.enabled = true;
            Camera.main.GetComponent<CameraLookAt>().enabled = true;

            this.transform.LookAt(GameController.SharedController().player.transform);

            GameController.SharedController().soundManager.PlayCubPlaySound();

            GameController.SharedController().ShowAchNotification("Playtime", 12);
            
			Invoke("ReturnToNormalRoutine", 4);
        }
	}

	void ReturnToNormalRoutine()
	{
        if (state == FamilyInteractionState.kBecomingFamily)
        {
            state = FamilyInteractionState.kBecameFamily;

            GameController.SharedController().uiController.EnableGameUI();

            Camera.main.GetComponent<KTCamera>().startingRotation = true;
            Camera.main.GetComponent<KTCamera>().enabled = true;
            Camera.main.GetComponent<KTCamera>().SetNormalValues(true);
            myAnimator.SetTrigger("Idle");
            GameController.SharedController().player.StopJumpAndPlay();

            gameObject.layer = LayerMask.NameToLayer("Family");

            CheckForQuestCompletion();
        }
	}

    void CheckForQuestCompletion()
    {
        // A MiniQuest on this object takes precedence. Otherwise, a RunTimeQuest on the parent
        // transform gets an action quest completion.
        if (GetComponent<MiniQuest>())
        {
            GetComponent<MiniQuest>().CompleteMiniQuest();
        }
        else if (transform.parent && transform.parent.GetComponent<RunTimeQuest>() && transform.parent.GetComponent<RunTimeQuest>())
        {
            transform.parent.GetComponent<RunTimeQuest>().CompleteActionQuest();
        }
    }
}
