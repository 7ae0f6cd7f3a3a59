using UnityEngine;

public static class AnimatorExtensions
{
	/// <summary>
	/// True when the animator has a parameter of that name.
	/// </summary>
	public static bool ContainsParam(this Animator animator, string paramName)
	{
		foreach (AnimatorControllerParameter param in animator.parameters)
		{
			if (param.name == paramName)
			{
				return true;
			}
		}
		return false;
	}
}
