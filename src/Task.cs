/*
 * Completes a saved task, or one part of it, when an object tagged Player touches it. Whether
 * trigger or collision events count is chosen in Start from the collider type. A plain task
 * (miniTaskNumber -1) completes at once. A mini task records only its own part, and the whole task
 * completes once parts 1 to maxMiniTasks are all done. Completion pays rewardValue, shows taskText
 * and hides the map icon; Start reapplies saved progress.
 */
using UnityEngine;

public class Task : MonoBehaviour 
{
    public GameObject particleEffect;
	public GameObject mainObject;
	public int taskNumber;
	public int miniTaskNumber;
	public string taskText;
	public AudioClip taskClip;
	public bool hideGameObjectOnCompletion;
    public int maxMiniTasks = 4;
    public int rewardValue = 1000;
    public bool canPlaySound = true;

	bool isTriggered;
	
	void Start () 
	{
		if(mainObject == null)
		{
			mainObject = this.gameObject;
		}
		
		// Box is checked before sphere, and a mesh collider counts as solid. With none of these
		// colliders, isTriggered stays false and collisions are used.
		if(mainObject.GetComponent<BoxCollider>())
		{
			isTriggered = mainObject.GetComponent<BoxCollider>().isTrigger;
		}
		else if(mainObject.GetComponent<SphereCollider>())
		{
			isTriggered = mainObject.GetComponent<SphereCollider>().isTrigger;
		}		
		else if(mainObject.GetComponent<MeshCollider>())
		{
			isTriggered = false;
		}

        // A completed plain task loses its particles and icon, and the object is hidden if
        // hideGameObjectOnCompletion is set; a completed mini task hides only mainObject and its
        // particles.
        if(miniTaskNumber == -1 && Controller.IsTaskCompleted(taskNumber))
	    {
            particleEffect.gameObject.SetActive(false);
            HideMapIcon ();
            if(hideGameObjectOnCompletion)
            {
                gameObject.SetActive(false);
            }
            GetComponent<Task>().enabled = false;
	    }
        else if (Controller.IsMiniTaskCompleted (taskNumber, miniTaskNumber))
        {
            particleEffect.gameObject.SetActive (false);
            mainObject.SetActive (false);
        }
	}
	
	void OnTriggerEnter (Collider other) 
    {
        if(isTriggered)
        {
        	CheckCompletionTask(other.tag);
        }		
	}
	
	void OnCollisionEnter (Collision other)
	{
		if(!isTriggered)
		{
			CheckCompletionTask(other.transform.tag);
		}
	}
	
    void CompleteTask ()
    {
		Controller.CompleteTask(taskNumber);
		GameController.SharedController().ShowTaskText(taskText);
        Controller.UpdateCurrency(rewardValue);
        GameController.SharedController().UpdateData(rewardValue, Constants.EnemyType.kEnemyNone, Constants.ExtraType.kExtraNone);

		GetComponent<Task>().enabled = false;
        HideMapIcon ();

        // Only the collider on this object is turned off, not the one on mainObject.
        if (hideGameObjectOnCompletion && GetComponent<BoxCollider>())
        {
            GetComponent<BoxCollider>().enabled = false;
        }
    }

    void HideMapIcon ()
    {
        if(GetComponent<bl_MiniMapItem>())
        {
            GetComponent<bl_MiniMapItem>().DestroyItem(true);
            Destroy(GetComponent<bl_MiniMapItem>());
        }
    }

	void CheckCompletionTask (string tag)
	{
		if(tag.Equals("Player"))
		{
            // Particles switch off on any Player touch, even when the task is already complete.
            particleEffect.gameObject.SetActive(false);
			if(miniTaskNumber == -1)
			{
				if(!Controller.IsTaskCompleted(taskNumber))
				{
                    if(canPlaySound)
                    {
					    GameController.SharedController().soundManager.PlayTaskSound(taskClip);
                    }
					CompleteTask();
				}
			}
			else
			{
				if(!Controller.IsMiniTaskCompleted(taskNumber, miniTaskNumber))
				{
					Controller.CompleteMiniTask(taskNumber, miniTaskNumber);
					if(hideGameObjectOnCompletion && GetComponent<BoxCollider>())
					{
						GetComponent<BoxCollider>().enabled = false;					
					}
					
					// For example, with maxMiniTasks 4 and parts 1, 2 and 4 done, touching part 3
					// records it and the loop then finds all four done, so the task completes. If
					// part 3 were still open when part 2 was touched, the loop returns at i = 3.
					for(int i = 1; i <= maxMiniTasks; i++)
					{
						if(!Controller.IsMiniTaskCompleted(taskNumber, i))
						{
							return;
						}
					}
                    if(canPlaySound)
                    {
					    GameController.SharedController().soundManager.PlayTaskSound(taskClip);	
                    }
					CompleteTask();
				}
			}
		}
	}

    /// <summary>
    /// Reactivates this object only while the whole task is still unfinished.
    /// </summary>
    public void Activate ()
    {
        if(!Controller.IsTaskCompleted(taskNumber))
        {
            gameObject.SetActive(true);
        }
    }
}
