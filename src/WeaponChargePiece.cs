using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class WeaponChargePiece : NGUIControlsLibrary.ProgressDot<UIWidget>
	{
		private int _maxWidth;
		private int _markedWidth;
		private int _unmarkedWidth;

		/// <summary>
		/// Scales both sprites to the given width in proportion to the wider one, keeping their
		/// ratio.
		/// </summary>
		public void SetWidth(int width)
		{
			// The reference widths are captured once, before any scaling, so repeated calls do not
			// shrink them.
			if (_maxWidth == 0)
			{
				_markedWidth = Marked.width;
				_unmarkedWidth = Unmarked.width;
				_maxWidth = Mathf.Max(Marked.width, Unmarked.width);
			}

			Marked.width = _markedWidth * width / _maxWidth;
			Unmarked.width = _unmarkedWidth * width / _maxWidth;
		}
	}
}
