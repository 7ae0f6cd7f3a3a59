// Replacement for a virtual joystick: VirtualInput reads the movement axes from Input.
using UnityEngine;

public static class VirtualInput
{
	// Named as the Input axes they read. Vertical comes first: CameraRelativeMovement leaves its vertical one unset.
	public enum Axis { Vertical, Horizontal }

	public static void UpdateAxis(ref Vector2 axis, Axis horizontal, Axis vertical)
	{
		axis.x = Input.GetAxis(horizontal.ToString());
		axis.y = Input.GetAxis(vertical.ToString());
	}
}
