using UnityEngine;

/// <summary>
/// An enemy with an effect object that is turned off once it is provoked.
/// </summary>
public class SpecialEffectEnemy : MonoBehaviour
{
	public GameObject effect;

	public void Stop()
	{
		effect.SetActive(false);
	}
}
