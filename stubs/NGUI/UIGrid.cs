// Stands in for NGUI's UIGrid: lays active children out in cells.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200;
	public float cellHeight = 200;
	public int maxPerLine;

	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf)
				continue;
			int line = maxPerLine > 0 ? i / maxPerLine : 0;
			child.localPosition = new Vector3((i - line * maxPerLine) * cellWidth, -line * cellHeight, 0);
			i++;
		}
	}
}
