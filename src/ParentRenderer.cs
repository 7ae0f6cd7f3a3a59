/*
 * Forwards Unity's OnBecameInvisible for this renderer's object to an optional callback set by
 * another script.
 */
using UnityEngine;
using System;

public class ParentRenderer : MonoBehaviour {

    public Action OnGotInvisible;

	// Referenced by the renderer component
	void OnBecameInvisible()
	{
        if (OnGotInvisible != null)
        {
            OnGotInvisible();
        }		
	}
	
}
