/*
 * Finds the scene's PlayerController in Awake and exposes it statically; the property stays null
 * until this Awake runs.
 */
using UnityEngine;

namespace Zenmetor.ContractKiller3.Host
{
	public class GameplayController : MonoBehaviour
	{
		public static PlayerController PlayerController { get; private set; }

		private void Awake()
		{
			PlayerController = FindObjectOfType<PlayerController>();
		}
	}
}
