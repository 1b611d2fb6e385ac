/*
 * The PVP landing screen: a title string id and the PVP bottom category. Each activation resets
 * PVECampaignScreen.LastTimeSidePanelWasShown to false.
 */
namespace Zenmetor.ContractKiller3
{
	public class PVPLandingScreen : BaseScreen
	{
		public override string TopPanelTitle
		{
			get { return "LID_PVP_SCREEN_TITLE"; }
		}

		public override BottomBoard.Category BottomBoardCategory
		{
			get { return BottomBoard.Category.PVP; }
		}

		protected override void OnActivate()
		{
			PVECampaignScreen.LastTimeSidePanelWasShown = false;
		}
	}
}
