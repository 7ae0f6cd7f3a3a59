// Replacement for Energy Bar Toolkit: EnergyBar, a bar's value kept within 0..max.
using System;
using UnityEngine;

public class EnergyBar : MonoBehaviour
{
	private int valueMax;

	public int ValueCurrent { get; private set; }

	public void SetValueMax(int max)
	{
		valueMax = max;
		ValueCurrent = Math.Clamp(ValueCurrent, 0, valueMax);
	}

	public void SetValueCurrent(int value)
	{
		ValueCurrent = Math.Clamp(value, 0, valueMax);
	}
}
