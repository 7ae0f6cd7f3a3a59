/*
 * Relays a BlowPetalsComplete message sent to this object, such as from an animation event, to its
 * subscriber.
 */
using UnityEngine;

public class NymphModel : MonoBehaviour {

	public System.Action<NymphModel> onBlowPetalsCompleteAction;

	private void BlowPetalsComplete() {
		if (onBlowPetalsCompleteAction != null)
			onBlowPetalsCompleteAction(this);
	}

}
