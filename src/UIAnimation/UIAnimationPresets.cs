/*
 * AddMissingComponent reuses an existing UICountAnimation, so a new count animates from the number
 * last shown.
 */
using System;
using Zenmetor.ContractKiller3;

namespace Zenmetor.UIAnimation
{
	public static class UIAnimationPresets
	{
		public static void SetCountAndAnimate(LabelLocalization label, int count, Func<int, string> format)
		{
			NGUITools.AddMissingComponent<UICountAnimation>(label.gameObject).Play(count, format);
		}
	}
}
