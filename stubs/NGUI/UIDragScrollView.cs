// Stands in for NGUI's UIDragScrollView.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	public void OnDrag(Vector2 delta)
	{
		if (scrollView != null)
		{
			scrollView.Drag(delta);
		}
	}
}
