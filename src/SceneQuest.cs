/*
 * Acts as a quest tied to an external story and quest index. On Awake it removes itself if that
 * quest is already complete; otherwise it stays disabled until Init is called. Init puts mini-map
 * icons on each indicator transform and passes the ids to the base Init. Completing the quest, or
 * destroying the component, strips those icons again.
 */
using UnityEngine;

public class SceneQuest : Quest 
{
    public int externalStoryNumber;
    public int externalQuestIndex;

    public Transform[] indicatorsTransforms;

    void Awake ()
    {
        if(Controller.IsQuestComplete(externalStoryNumber, externalQuestIndex))
        {
            Destroy (this);
        }
        else
        {
            enabled = false;
        }
    }

    void OnDestroy() 
    {
        DestroyMiniMapItems ();
    }

    void DestroyMiniMapItems()
    {
        if(indicatorsTransforms.Length > 0)
        {
            for(int i = 0; i < indicatorsTransforms.Length; i++)
            {
                if(indicatorsTransforms[i].GetComponent<bl_MiniMapItem>())
                {
                    indicatorsTransforms[i].GetComponent<bl_MiniMapItem>().DestroyItem(true);
                    // After DestroyItem the component itself is removed. A repeat pass, such as
                    // OnDestroy after CompleteActionQuest, then finds nothing on this transform
                    // and skips it.
                    Destroy( indicatorsTransforms[i].GetComponent<bl_MiniMapItem>());
                }
            }
        }
    }
	
	void CreateMiniMapItem (GameObject obj) 
	{
        // If the base class's prefab or icon is missing, no item is added and the indicator simply
        // gets no icon.
        if(miniMapGraphicPrefab != null && miniMapIcon != null)
        {
            bl_MiniMapItem item = obj.AddComponent<bl_MiniMapItem>();
            item.GraphicPrefab = miniMapGraphicPrefab;
            item.Icon = miniMapIcon;
            item.Size = 10;
            item.OffScreen = false;
            item.isInteractable = false;
            item.BorderOffScreen = 0.01f;
            item.OffScreenSize = 10;
            item.m_Effect = ItemEffect.None;
        }
	}

    public void Init ()
    {
        bool shouldEnable = true;
        
        if(indicatorsTransforms.Length > 0)
        {
            // shouldEnable becomes false whenever any indicators exist, even if CreateMiniMapItem
            // skipped them all.
            shouldEnable = false;
            for (int i = 0; i < indicatorsTransforms.Length; i++)
            {
                CreateMiniMapItem (indicatorsTransforms[i].gameObject);
            }
        }

        Init (externalStoryNumber, externalQuestIndex, shouldEnable);
    }

    public void CompleteActionQuest ()
    {
        DestroyMiniMapItems ();
        CompleteQuest();
    }

}
