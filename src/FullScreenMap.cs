/*
 * Builds a full-screen map overlay each time the component is enabled, and removes it when the
 * component is disabled. OnEnable first destroys icons left from the last opening. It then spawns
 * one prefab icon for each scene bl_MiniMapItem that has a target, placing it by projecting the
 * target through the map camera into the icon container's rect. The player marker is moved and
 * rotated the same way and drawn above the icons.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class FullScreenMap : MonoBehaviour
{
    public Transform iconsParent = null;//contenedor de iconos
    public Camera fullScreenMapCamera = null;
    public RectTransform playerIconRect = null;

    private List<bl_IconItem> iconItems;//registrados en la escena
    public bl_IconItem buttonItemPrefab;


    void OnEnable()
    {
        RemovePlacedItems();
        AddNewItems();
    }

    void OnDisable()
    {
        RemovePlacedItems();
    }

    void RemovePlacedItems()
    {
        if (iconItems != null)
        {
            while (iconItems.Count > 0)
            {
                bl_IconItem item = iconItems[iconItems.Count - 1];
                iconItems.Remove(item);
                item.DestroyIcon(true);
            }
            iconItems.Clear();
        }
    }

    void AddNewItems()
    {
        iconItems = new List<bl_IconItem>();

        RectTransform parentRect = iconsParent.GetComponent<RectTransform>();
        bl_MiniMapItem[] registeredItems = FindObjectsOfType<bl_MiniMapItem>();
        for (int i = 0; i < registeredItems.Length; i++)
        {
            if (registeredItems[i].Target == null)
                continue;

            Sprite icon = registeredItems[i].Icon;
            float size = registeredItems[i].Size;
            Vector3 pos = registeredItems[i].Target.position;
            // Setting height to zero places each icon by its x and z alone, so objects at
            // different heights over the same ground spot share a map position.
            pos.y = 0;

            Vector3 offset = registeredItems[i].OffSet;

            bl_IconItem iconItem = Instantiate(buttonItemPrefab);
            iconItem.GetComponent<Image>().sprite = icon;
            iconItem.GetComponent<RectTransform>().sizeDelta = Vector2.one * size * 1.25f;
            iconItem.InfoText.text = string.Empty; //remove text on object
            iconItem.transform.SetParent(iconsParent);
            iconItem.transform.localScale = Vector3.one;
            iconItem.transform.localPosition = Vector3.zero;
            //change position
            Vector2 ViewportPosition = fullScreenMapCamera.WorldToViewportPoint(pos + offset);
            // Viewport coordinates run from 0 to 1, and scaling by the container size and
            // subtracting half of it centres them on the middle of the rect. With a width of 800,
            // viewport x 0.75 gives 0.75*800 - 400 = 200.
            Vector2 inMapPosition = new Vector2(ViewportPosition.x * parentRect.sizeDelta.x - parentRect.sizeDelta.x * 0.5f, ViewportPosition.y * parentRect.sizeDelta.y - parentRect.sizeDelta.y * 0.5f);
            
            iconItem.GetComponent<RectTransform>().anchoredPosition = inMapPosition;
            iconItems.Add(iconItem);

            // Icons whose sprite name contains one of these fragments move to the end of the
            // sibling list and draw over the others. All other icons go to index 2, beneath them.
            if (icon.name.Contains("map_green") || icon.name.Contains("book") || icon.name.Contains("nymph") || icon.name.Contains("map_orange") || icon.name.Contains("map_black") || icon.name.Contains("map_blue") || icon.name.Contains("map_green") || icon.name.Contains("map_queen") || icon.name.Contains("map_red") || icon.name.Contains("map_ant") || icon.name.Contains("map_wizard") || icon.name.Contains("map_yellow"))
            {
                iconItem.transform.SetAsLastSibling();
            }
            else
            {
                iconItem.transform.SetSiblingIndex(2);
            }
        }


        Vector3 playerPositionInMap = GameController.SharedController().player.transform.position;
        Vector3 playerRotationInMap = GameController.SharedController().player.transform.eulerAngles;
        playerPositionInMap.y = 0;
        Vector2 PlayerViewportPosition = fullScreenMapCamera.WorldToViewportPoint(playerPositionInMap);
        Vector2 playerInMapPosition = new Vector2(PlayerViewportPosition.x * parentRect.sizeDelta.x - parentRect.sizeDelta.x * 0.5f, PlayerViewportPosition.y * parentRect.sizeDelta.y - parentRect.sizeDelta.y * 0.5f);

        playerIconRect.anchoredPosition = playerInMapPosition;
        playerIconRect.eulerAngles = new Vector3(0, 0, -playerRotationInMap.y);
        // This runs after the loop so the marker draws above every icon, including those moved
        // last.
        playerIconRect.SetAsLastSibling();
    }
}
