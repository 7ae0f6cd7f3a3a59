// Stand-in for the Unity engine: Input (axes, mouse buttons, touches, set by the host), Touch, TouchPhase.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<int> buttons = new HashSet<int>();
		static Touch[] touches = new Touch[0];

		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
		public static bool GetMouseButton(int button) => buttons.Contains(button);
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static void ResetInputAxes() => axes.Clear();

		// Host side: what the player holds until changed.
		public static void SetAxis(string axisName, float value) => axes[axisName] = value;

		public static void SetMouseButton(int button, bool down)
		{
			if (down)
				buttons.Add(button);
			else
				buttons.Remove(button);
		}

		public static void SetTouches(params Touch[] current) => touches = current;

		internal static void Clear()
		{
			axes.Clear();
			buttons.Clear();
			touches = new Touch[0];
		}
	}

	// Fields the host sets.
	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public enum TouchPhase
	{
		Began,
		Moved,
	}
}
