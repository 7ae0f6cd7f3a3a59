using UnityEngine;

/// <summary>
/// A family member enemies can attack: each hit takes damagePerHit off its health, and at 0 it is dead.
/// </summary>
public class FamilyMember : MonoBehaviour
{
	public Constants.FamilyMemberState state;
	public int health = 100;
	public int damagePerHit = 10;

	public bool CanBeAttacked()
	{
		return state != Constants.FamilyMemberState.kFamilyMemberDead;
	}

	public void ApplyDamage()
	{
		health -= damagePerHit;
		if (health <= 0)
		{
			state = Constants.FamilyMemberState.kFamilyMemberDead;
		}
	}
}
