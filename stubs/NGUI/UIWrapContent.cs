// Stands in for NGUI's UIWrapContent: an endless row.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
	public float itemSize = 100;

	public void SortBasedOnScrollMovement()
	{
		List<Transform> children = Children().OrderBy(t => t.localPosition.x).ToList();
		for (int i = 0; i < children.Count; i++)
			children[i].localPosition = new Vector3((i - (children.Count - 1) / 2f) * itemSize, 0);
	}

	/// <summary>
	/// NGUI's UIWrapContent can also wrap a vertical list, but this stub wraps only along the x
	/// axis.
	/// </summary>
	public void WrapContent()
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		List<Transform> children = Children();
		float extents = itemSize * children.Count / 2;
		Transform p = panel.transform;
		// The view's centre in this row's space.
		float centre = panel.baseClipRegion.x + panel.clipOffset.x - (transform.position.x - p.position.x) / p.lossyScale.x;
		foreach (Transform child in children)
		{
			float distance = child.localPosition.x - centre;
			if (distance < -extents)
				child.localPosition += new Vector3(extents * 2, 0);
			else if (distance > extents)
				child.localPosition -= new Vector3(extents * 2, 0);
		}
	}

	private List<Transform> Children()
	{
		List<Transform> children = new List<Transform>();
		foreach (Transform child in transform)
		{
			if (child.gameObject.activeSelf)
				children.Add(child);
		}
		return children;
	}
}
