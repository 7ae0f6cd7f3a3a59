/*
 * Relays Unity's OnBecameInvisible for this object's renderer to the subscribed handler.
 */
using UnityEngine;

public class NymphRenderer : MonoBehaviour {

	public System.Action<NymphRenderer> onBecameInvisibleAction;

	private void OnBecameInvisible() {
		if (onBecameInvisibleAction != null)
			onBecameInvisibleAction(this);
	}

}
