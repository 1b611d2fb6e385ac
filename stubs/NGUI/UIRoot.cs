// Stands in for NGUI's UIRoot.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot>();

	private void Awake() => list.Add(this);

	private void OnDestroy() => list.Remove(this);
}
