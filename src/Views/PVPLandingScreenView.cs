/*
 * Builds the PvP landing screen: a PVPLandingScreen root with a Title label localized by
 * LID_PVP_LANDING.
 */
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public static class PVPLandingScreenView
	{
		public const string RESOURCE_PATH = "GUI/Screens/PVPLandingScreen";

		public static GameObject Build()
		{
			GameObject root = new GameObject("PVPLandingScreen");
			root.AddComponent<PVPLandingScreen>();
			Views.Label(root.transform, "Title").gameObject.AddComponent<LabelLocalization>().Key = "LID_PVP_LANDING";
			return root;
		}
	}
}
