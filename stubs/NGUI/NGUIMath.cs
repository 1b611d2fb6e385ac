// Stands in for NGUI's NGUIMath (spring easing).
using System;
using UnityEngine;

public static class NGUIMath
{
	public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
	{
		return from + (to - from) * (1f - (float)Math.Exp(-strength * deltaTime));
	}
}
