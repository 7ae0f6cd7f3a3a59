using UnityEngine;

/// <summary>
/// On the parent of a group of enemies: the first provoked one shows message, once.
/// </summary>
public class EnemyAttackNotification : MonoBehaviour
{
	public string message;

	private bool hasShown;

	public void ShowNotification()
	{
		if (!hasShown)
		{
			hasShown = true;
			GameController.SharedController().ShowAchNotification(message, 16);
		}
	}
}
