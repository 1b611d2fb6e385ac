// Stands in for NGUI's UIPanel (clip region).
using UnityEngine;

public class UIPanel : UIRect
{
	public Vector4 baseClipRegion;
	public Vector2 clipOffset;

	public Vector2 GetViewSize()
	{
		return baseClipRegion.z > 0 ? new Vector2(baseClipRegion.z, baseClipRegion.w) : new Vector2(960, 640);
	}
}
