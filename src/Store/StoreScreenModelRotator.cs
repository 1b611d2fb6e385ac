/*
 * Clear removes all children, and Init then adds one new empty GameObject named after the given
 * string.
 */
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class StoreScreenModelRotator : MonoBehaviour
	{
		public void Init(string prefab)
		{
			Clear();
			new GameObject(prefab).transform.SetParent(transform, false);
		}

		public void Clear()
		{
			UnityExtensions.DestroyChilds(transform);
		}
	}
}
