using UnityEngine;

/// <summary>
/// Turns the ragdoll under this object on (child bodies physical, child colliders on) or back off.
/// </summary>
public class RagdollSwitcher : MonoBehaviour
{
	public void EnableRagdoll(bool enable)
	{
		// Components on this object itself are not part of the ragdoll.
		foreach (Rigidbody body in GetComponentsInChildren<Rigidbody>())
		{
			if (body.gameObject != gameObject)
			{
				body.isKinematic = !enable;
			}
		}

		foreach (Collider part in GetComponentsInChildren<Collider>())
		{
			if (part.gameObject != gameObject)
			{
				part.enabled = enable;
			}
		}
	}
}
