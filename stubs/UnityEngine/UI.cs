// Stand-in for the Unity engine: the UI components (UnityEngine.UI) the game's screens use.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
		public Color color = new Color(0.19607843f, 0.19607843f, 0.19607843f, 1f);
	}

	public class InputField : MonoBehaviour
	{
		public string text = "";
	}

	public class Toggle : MonoBehaviour
	{
		public bool isOn;
	}

	// The host presses a button with onClick.Invoke().
	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}
