/*
 * Side panel telling the player a weapon is needed for the mission. It finds the store item for
 * the mission's required weapon and names it in the text. Its play button opens the store on that
 * item's category with the item selected.
 */
using Zenmetor.ContractKiller3.Model;
using Zenmetor.Localization;

namespace Zenmetor.ContractKiller3
{
	public class CampaignScreenSidePanelWeaponLock : CampaignScreenSidePanel
	{
		private StoreItemRef _weapon;

		public static CampaignScreenSidePanelWeaponLock Create(PVECampaignScreen screen)
		{
			return Load<CampaignScreenSidePanelWeaponLock>(screen);
		}

		public override void Init(MissionRef mission, bool cheat)
		{
			base.Init(mission, cheat);
			_weapon = Env.play.reference.GetAll<StoreItemRef>().Find(s => s.Get_item_id() == mission.required_weapon);
			Info.text = Strings.GetStringFormat("LID_WEAPON_REQUIRED", Env.play.GetLocalizedName(_weapon));
		}

		public override void OnPlayButton()
		{
			ScreensManager.Instance.SwitchTo<StoreScreen>(s =>
			{
				(s as StoreScreen).Init(_weapon.Get_category_id(), false);
				(s as StoreScreen).Select(_weapon.id);
			});
		}
	}
}
