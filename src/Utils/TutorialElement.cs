/*
 * Component carrying a public Visible flag; the HUD builder adds it to the zoom button.
 */
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class TutorialElement : MonoBehaviour
	{
		public bool Visible;
	}
}
