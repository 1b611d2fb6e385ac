namespace Zenmetor.ContractKiller3
{
	public class PVPLandingScreen : BaseScreen
	{
		public override string TopPanelTitle => "LID_PVP_SCREEN_TITLE";

		public override BottomBoard.Category BottomBoardCategory => BottomBoard.Category.PVP;

		protected override void OnActivate() => PVECampaignScreen.LastTimeSidePanelWasShown = false;
	}
}
