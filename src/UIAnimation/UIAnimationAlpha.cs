/*
 * Fades the alpha of a sibling UIWidget between two values after a delay. Update runs only while
 * the component is enabled, and it switches itself off once progress reaches 1.
 */
using UnityEngine;

namespace Zenmetor.UIAnimation
{
	public class UIAnimationAlpha : MonoBehaviour
	{
		private float _from;
		private float _to;
		private float _delay;
		private float _duration;
		private Interpolators.Interpolator _easing;
		private float _time;

		public UIAnimationAlpha Setup(float from, float to, float delay, float duration, Interpolators.EasingType easing)
		{
			_from = from;
			_to = to;
			_delay = delay;
			_duration = duration;
			_easing = Interpolators.GetInterpolator(easing);
			return this;
		}

		public void ForcePlay()
		{
			_time = 0;
			enabled = true;
		}

		private void Update()
		{
			_time += Time.deltaTime;
			// Example: delay 0.2, duration 0.5 and 0.45 s elapsed give progress 0.5. A duration of
			// zero or less jumps straight to 1.
			float progress = _duration > 0 ? Mathf.Clamp((_time - _delay) / _duration, 0, 1) : 1;
			// d is 1 because progress is already normalized. With linear easing, going from 0.3 to
			// 1 at progress 0.5 gives 0.65.
			GetComponent<UIWidget>().alpha = _easing(progress, _from, _to - _from, 1);
			enabled = progress < 1;
		}
	}
}
