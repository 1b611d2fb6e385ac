// Stands in for NGUI's UIScrollView.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public UIProgressBar horizontalScrollBar;
	public Vector3 currentMomentum;

	public UIPanel panel
	{
		get { return GetComponent<UIPanel>(); }
	}

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel p = panel;
		p.clipOffset = (Vector3)p.clipOffset - relative;
		UIWrapContent wrap = GetComponentInChildren<UIWrapContent>();
		if (wrap != null)
			wrap.WrapContent();
		float min, max;
		if (horizontalScrollBar != null && GetBounds(out min, out max))
		{
			float spare = max - min - p.GetViewSize().x;
			horizontalScrollBar.value = spare > 0 ? (ViewMin() - min) / spare : 0;
		}
	}

	public void ResetPosition()
	{
		float min, max;
		if (GetBounds(out min, out max))
			MoveRelative(new Vector3(ViewMin() - min, 0));
	}

	public void Press(bool pressed)
	{
		if (pressed)
			currentMomentum = Vector3.zero;
	}

	public void DisableSpring()
	{
		// No spring here: content stays where it was moved.
	}

	/// <summary>
	/// NGUI's Drag takes no argument and reads the drag from the current touch; here the caller
	/// passes the delta in.
	/// </summary>
	public void Drag(Vector3 delta)
	{
		if (enabled)
			MoveRelative(delta);
	}

	private float ViewMin()
	{
		UIPanel p = panel;
		return p.baseClipRegion.x + p.clipOffset.x - p.GetViewSize().x / 2;
	}

	private bool GetBounds(out float min, out float max)
	{
		min = float.MaxValue;
		max = float.MinValue;
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
		{
			float x = (w.transform.position.x - transform.position.x) / transform.lossyScale.x;
			min = Mathf.Min(min, x - w.width / 2f);
			max = Mathf.Max(max, x + w.width / 2f);
		}
		return min <= max;
	}
}
