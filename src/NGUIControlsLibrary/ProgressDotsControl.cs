using System.Collections.Generic;
using UnityEngine;

namespace NGUIControlsLibrary
{
	/// <summary>
	/// A row of dots, Offset apart and centred on this object, made from the view at DotPath; a new
	/// row shows the first page.
	/// </summary>
	public class ProgressDotsControl : MonoBehaviour
	{
		public string DotPath;
		public int Offset;
		public List<ProgressDotBase> Dots = new List<ProgressDotBase>();

		public void Create(int count)
		{
			foreach (ProgressDotBase old in Dots)
			{
				Destroy(old.gameObject);
			}
			Dots.Clear();
			for (int i = 0; i < count; i++)
			{
				GameObject dot = Instantiate(Resources.Load<GameObject>(DotPath));
				dot.layer = gameObject.layer;
				dot.transform.parent = transform;
				dot.transform.localPosition = new Vector3((i - (count - 1) * 0.5f) * Offset, 0, 0);
				Dots.Add(dot.GetComponent<ProgressDotBase>());
			}
			UpdateForProgress(0);
		}

		public void Mark(int index)
		{
			for (int i = 0; i < Dots.Count; i++)
			{
				Dots[i].SetMarked(i <= index);
			}
		}

		public void UpdateForProgress(float progress)
		{
			int page = (int)System.Math.Round(progress * (Dots.Count - 1));
			for (int i = 0; i < Dots.Count; i++)
			{
				Dots[i].SetMarked(i == page);
			}
		}
	}
}
