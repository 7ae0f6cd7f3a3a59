/*
 * Removes a fragment as soon as no camera renders it.
 */
using UnityEngine;

public class BreakableFragment : MonoBehaviour
{
	void OnBecameInvisible()
	{
		Destroy(gameObject);
	}
}
