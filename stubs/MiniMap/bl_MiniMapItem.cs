// Replacement for a minimap package: bl_MiniMapItem, an object's marker, which makes its icon when it starts.
using UnityEngine;

public enum ItemEffect { None }

public class bl_MiniMapItem : MonoBehaviour
{
	public GameObject GraphicPrefab;
	public Sprite Icon;
	public float Size;
	public bool OffScreen;
	public bool isInteractable;
	public float BorderOffScreen;
	public float OffScreenSize;
	public ItemEffect m_Effect;
	public Transform Target;
	public Vector3 OffSet;

	private bl_IconItem iconItem;

	void Awake()
	{
		if (Target == null)
			Target = transform;
	}

	// Callers set the fields right after AddComponent, so the icon is made here, after them.
	void Start()
	{
		iconItem = Instantiate(GraphicPrefab).GetComponent<bl_IconItem>();
	}

	public void DestroyItem(bool immediate)
	{
		if (iconItem != null)
			iconItem.DestroyIcon(immediate);
	}
}
