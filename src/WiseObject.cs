/*
 * Places an item on the minimap and, the first time PresentTip runs, shows one of its messages as
 * a tip, removes the minimap item and hides the object after disappearTimeInSeconds. After
 * reappearTimeInSeconds, Reset shows the object again with a new minimap item, so a tip can be
 * presented once more.
 */
using UnityEngine;

public class WiseObject : MonoBehaviour
{
    public float disappearTimeInSeconds = 5;

    public float reappearTimeInSeconds = 120;
    
    public string[] messages;
    
    public GameObject graphicPrefab;
    
    public Sprite icon;
    
    //MARK: Private variables
    private bool hasPresentedTip = false;
    
    private bl_MiniMapItem mapItem;
    
    void Start()
    {
        this.CreateMiniMapItem();
    }
    
    //MARK: Private methods
    private void HideMiniMapItem()
    {
        // Unity's overloaded boolean check treats a destroyed component as false.
        if (this.mapItem)
        {
            this.mapItem.DestroyItem(true);
            Destroy(this.mapItem);
        }
    }

    private void CreateMiniMapItem()
    {
        this.mapItem = this.gameObject.AddComponent<bl_MiniMapItem>();
        this.mapItem.GraphicPrefab = this.graphicPrefab;
        this.mapItem.Icon = this.icon;
        this.mapItem.Size = 15;
        this.mapItem.OffScreen = false;
        this.mapItem.isInteractable = false;
        this.mapItem.BorderOffScreen = .01f;
        this.mapItem.OffScreenSize = 10;
        this.mapItem.m_Effect = ItemEffect.None;
    }
    
    private void Reset()
    {
        this.hasPresentedTip = false;
        this.gameObject.SetActive(true);
        this.CreateMiniMapItem();
    }

    //MARK: public methods
    public void PresentTip()
    {
        if (this.hasPresentedTip == false)
        {
            this.hasPresentedTip = true;
            this.HideMiniMapItem();

            // The index comes from Controller based on the message count, so messages needs at
            // least one entry.
            var messageIndex = Controller.GetWiseIndex(this.messages.Length);
            GameController.SharedController().ShowTipText(this.messages[messageIndex], 5);
            Invoke("GotInvisible", this.disappearTimeInSeconds);
            Invoke("Reset", this.reappearTimeInSeconds);
        }
    }

    public void GotInvisible()
    {
        // The flag check skips hiding when Reset has already run.
        if (this.hasPresentedTip)
        {
            this.HideMiniMapItem();
            this.gameObject.SetActive(false);
        }
    }
}
