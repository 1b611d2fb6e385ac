// Stands in for NGUI's UIGrid: lays active children out in cells.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200;

	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf)
				continue;
			child.localPosition = new Vector3(i++ * cellWidth, 0, 0);
		}
	}
}
