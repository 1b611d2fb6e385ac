/*
 * Caches, in Awake, the Camera component on the same object for other scripts to read.
 */
using UnityEngine;

namespace Zenmetor.ContractKiller3.Host
{
	public class PlayerCameraController : MonoBehaviour
	{
		public Camera Camera { get; private set; }

		private void Awake()
		{
			Camera = GetComponent<Camera>();
		}
	}
}
