// Stands in for NGUI's UIProgressBar / UIScrollBar.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public List<Action> onChange = new List<Action>();
	private float _value;

	public float value
	{
		get { return _value; }
		// NGUI keeps EventDelegates in onChange, not Actions.
		set
		{
			value = Mathf.Clamp01(value);
			if (value == _value)
				return;
			_value = value;
			onChange.ForEach(handler => handler());
		}
	}
}
