/*
 * Each easing takes elapsed time t, start b, change c and duration d, and returns b at t 0 and b+c
 * at t equal to d.
 */
using System;

namespace Zenmetor.UIAnimation
{
	public static class Interpolators
	{
		public delegate float Interpolator(float t, float b, float c, float d);

		public enum EasingType
		{
			Linear,
			BackIn
		}

		public static Interpolator GetInterpolator(EasingType type)
		{
			// Only BackIn gets its own function; Linear and any other value fall back to linear.
			switch (type)
			{
				case EasingType.BackIn:
					return backIn;
				default:
					return linear;
			}
		}

		public static float linear(float t, float b, float c, float d)
		{
			return c * t / d + b;
		}

		public static float backIn(float t, float b, float c, float d)
		{
			const float s = 1.70158f;
			t /= d;
			// With b 0, c 1, d 1 and t 0.5, this gives about -0.088: it dips below the start
			// before reaching 1 at t 1.
			return c * t * t * ((s + 1) * t - s) + b;
		}

		public static float circOut(float t, float b, float c, float d)
		{
			t = t / d - 1;
			return c * (float)Math.Sqrt(1 - t * t) + b;
		}
	}
}
