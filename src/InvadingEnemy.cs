using UnityEngine;

/// <summary>
/// Marks an invader, whose counted death is announced on the HUD.
/// </summary>
public class InvadingEnemy : MonoBehaviour
{
	public void Died()
	{
		GameController.SharedController().ShowMessage("Invader Defeated!", 3f);
	}
}
