/*
 * A dot that shows one of two assigned components: Marked when set, Unmarked otherwise; both
 * fields must be assigned.
 */
using UnityEngine;

namespace NGUIControlsLibrary
{
	public class ProgressDot<T> : ProgressDotBase where T : Component
	{
		public T Marked;
		public T Unmarked;

		public override void SetMarked(bool marked)
		{
			Marked.gameObject.SetActive(marked);
			Unmarked.gameObject.SetActive(!marked);
		}
	}
}
