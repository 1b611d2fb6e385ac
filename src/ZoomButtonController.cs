  /*
   * Shows the zoom button only for a weapon with a scope. While a tutorial runs, the object's
   * tutorial element must also be visible. A null weapon hides the button.
   */
  using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class ZoomButtonController : MonoBehaviour, MessagePlayerWeaponChangeStarted.ISubscriber
	{
		public void Awake()
		{
			GameMessenger.Get<MessagePlayerWeaponChangeStarted>().Subscribe(this);
		}

		public void OnDestroy()
		{
			GameMessenger.Get<MessagePlayerWeaponChangeStarted>().Unsubscribe(this);
		}

		public void OnPlayerWeaponChangeStarted(PlayerWeapon newWeapon)
		{
			bool isZoomEnabled = newWeapon != null && newWeapon.have_scope;
			if (TutorialProps.InProgress)
			{
				isZoomEnabled &= GetComponent<TutorialElement>().Visible;
			}
			this.gameObject.SetActive(isZoomEnabled);
		}
	}
}
