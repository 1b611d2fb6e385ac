/*
 * Side panel showing the time left on the mission's cooldown, recomputed every frame from server
 * time and formatted as hours, minutes and seconds.
 */
using Zenmetor.Localization;

namespace Zenmetor.ContractKiller3
{
	public class CampaignScreenSidePanelTimer : CampaignScreenSidePanel
	{
		public static CampaignScreenSidePanelTimer Create(PVECampaignScreen screen)
		{
			return Load<CampaignScreenSidePanelTimer>(screen);
		}

		protected override void Update()
		{
			base.Update();
			Info.text = Strings.GetStringFormat("LID_MISSION_COOLDOWN", Env.play.rules.GetCooldownLeft(_mission.id, Env.serverTime.UtcNow).ToString(@"hh\:mm\:ss"));
		}
	}
}
