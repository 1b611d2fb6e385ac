/*
 * Holds the campaign map's press collider. Init only ever enlarges it to cover the map's screen
 * size. Activation resets the scale and enables the collider, and deactivation disables it so taps
 * are ignored. Presses are forwarded to OnPress subscribers.
 */
using System;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class CampaignMap : MonoBehaviour
	{
		public BoxCollider Collider;
		public float MapSpeed = 1f;

		public event Action<bool> OnPress;

		public void Init(Vector2 screenSpaceMapSize)
		{
			Collider.size = new Vector3(Mathf.Max(Collider.size.x, screenSpaceMapSize.x), Mathf.Max(Collider.size.y, screenSpaceMapSize.y), 0f);
		}

		public void ResetScale()
		{
			transform.localScale = Vector3.one;
		}

		public void OnActivate()
		{
			ResetScale();
			Collider.enabled = true;
		}

		public void OnDeactivate()
		{
			Collider.enabled = false;
		}

		public void OnMapPress(bool pressed)
		{
			if (OnPress != null)
			{
				OnPress(pressed);
			}
		}
	}
}
