/*
 * Computes the object's distance to the player camera afresh on every read, through
 * GameplayController's static player controller.
 */
using Zenmetor.ContractKiller3.Host;
using UnityEngine;

namespace Zenmetor.Actor
{
	public class DistanceToPlayerBehaviour : MonoBehaviour
	{
		public float Distance
		{
			get
			{
				Vector3 camera = GameplayController.PlayerController.PlayerCameraController.Camera.transform.position;
				return Vector3.Distance(transform.position, camera);
			}
		}
	}
}
