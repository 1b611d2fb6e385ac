/*
 * Side panel showing the mission title and a fixed briefing text; its play button only logs the
 * mission id.
 */
using Zenmetor.ContractKiller3.Model;
using Zenmetor.Localization;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class CampaignScreenSidePanelBriefing : CampaignScreenSidePanel
	{
		public static CampaignScreenSidePanelBriefing Create(PVECampaignScreen screen)
		{
			return Load<CampaignScreenSidePanelBriefing>(screen);
		}

		public override void Init(MissionRef mission, bool cheat)
		{
			base.Init(mission, cheat);
			Info.text = Strings.GetString("LID_BRIEFING_TEXT");
		}

		public override void OnPlayButton()
		{
			Debug.Log("Loading mission " + _mission.id);
		}
	}
}
