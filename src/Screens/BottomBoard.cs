/*
 * The bottom bar: Init shows the screen's category name and shows the play button only for screens
 * that provide a Play action.
 */
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class BottomBoard : MonoBehaviour
	{
		public enum Category
		{
			None,
			Campaign,
			PVP
		}

		public BoxCollider PlayButton;
		public UILabel CategoryLabel;

		public void Init(BaseScreen screen)
		{
			CategoryLabel.text = screen.BottomBoardCategory.ToString();
			PlayButton.gameObject.SetActive(screen.Play != null);
		}

		public void SetPlayButtonLock(bool locked)
		{
			PlayButton.enabled = !locked;
		}

		public void OnPlay()
		{
			// Play is read again from the current screen at click time; if it is null, nothing
			// happens.
			System.Action play = ScreensManager.Instance.Current.Play;
			if (play != null)
			{
				play();
			}
		}
	}
}
