/*
 * Destroys every child of a transform. Object.Destroy waits until the end of the frame, so the
 * children still count until then.
 */
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public static class UnityExtensions
	{
		public static void DestroyChilds(Transform transform)
		{
			for (int i = transform.childCount - 1; i >= 0; i--)
			{
				Object.Destroy(transform.GetChild(i).gameObject);
			}
		}
	}
}
