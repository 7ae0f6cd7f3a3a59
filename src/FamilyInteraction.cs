using UnityEngine;

/// <summary>
/// Marks a family member the player can interact with; only its enabled flag is used.
/// </summary>
public class FamilyInteraction : MonoBehaviour
{
}
