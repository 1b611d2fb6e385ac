using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class WeaponChargePiece : NGUIControlsLibrary.ProgressDot<UIWidget>
	{
		private int _maxWidth;

		/// <summary>
		/// Scales both sprites to the given width in proportion to the wider one, keeping their
		/// ratio.
		/// </summary>
		public void SetWidth(int width)
		{
			// The reference width is captured once, before any scaling, so repeated calls do not
			// shrink it.
			if (_maxWidth == 0)
			{
				_maxWidth = Mathf.Max(Marked.width, Unmarked.width);
			}

			Marked.width = Marked.width * width / _maxWidth;
			Unmarked.width = Unmarked.width * width / _maxWidth;
		}
	}
}
