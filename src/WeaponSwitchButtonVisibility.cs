  /*
   * Mirrors the weapon-switch visibility message: each message activates or deactivates the object
   * and records the state in Visible, which starts false.
   */
  using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class WeaponSwitchButtonVisibility : MonoBehaviour, MessageWeaponSwitchButtonVisibility.ISubscriber
	{
		private bool _visible;
		public bool Visible
		{
			get
			{
				return _visible;
			}
		}

		void Awake()
		{
			_visible = false;
			GameMessenger.Get<MessageWeaponSwitchButtonVisibility>().Subscribe(this);
		}

		private void OnDestroy()
		{
			GameMessenger.Get<MessageWeaponSwitchButtonVisibility>().Unsubscribe(this);
		}

		public void OnWeaponSwitchButtonVisibility(bool visible)
		{
			_visible = visible;
			this.gameObject.SetActive(visible);
		}
	}
}
