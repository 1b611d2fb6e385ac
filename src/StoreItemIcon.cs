/*
 * Sets the sibling UISprite's sprite name to the store item's id.
 */
using Zenmetor.ContractKiller3.Model;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class StoreItemIcon : MonoBehaviour
	{
		public void Init(StoreItemRef item)
		{
			GetComponent<UISprite>().spriteName = item.id;
		}
	}
}
