/*
 * Caches, in Awake, the first PlayerCameraController found on this object or its children; other
 * code reads it through the property.
 */
using UnityEngine;

namespace Zenmetor.ContractKiller3.Host
{
	public class PlayerController : MonoBehaviour
	{
		public PlayerCameraController PlayerCameraController { get; private set; }

		private void Awake()
		{
			PlayerCameraController = GetComponentInChildren<PlayerCameraController>();
		}
	}
}
