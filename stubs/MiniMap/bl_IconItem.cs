// Replacement for a minimap package: bl_IconItem, one icon drawn on the map.
using UnityEngine;
using UnityEngine.UI;

public class bl_IconItem : MonoBehaviour
{
	public Text InfoText;

	public void DestroyIcon(bool immediate)
	{
		Destroy(gameObject);
	}
}
