// Replacement for Energy Bar Toolkit: FilledRendererUGUI, which holds the colour the bar is drawn in.
using UnityEngine;

namespace EnergyBarToolkit
{
	public class FilledRendererUGUI : MonoBehaviour
	{
		public Color spriteBarColor;
	}
}
