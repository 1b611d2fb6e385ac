/*
 * Builds a mission node plate whose marker label, recommended mark and PvP mark all start hidden.
 * The PvE campaign screen builder loads this path as its plate prefab.
 */
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public static class MissionNodePlateView
	{
		public const string RESOURCE_PATH = "GUI/Campaign/Prefabs/MissionNodePlate";

		public static GameObject Build()
		{
			GameObject root = new GameObject("MissionNodePlate");
			MissionNodePlate plate = root.AddComponent<MissionNodePlate>();
			plate.Marker = Views.Label(root.transform, "Marker");
			plate.Marker.gameObject.SetActive(false);
			plate.RecommendedMark = Views.Child(root.transform, "RecommendedMark");
			plate.RecommendedMark.SetActive(false);
			plate.PvPMark = Views.Child(root.transform, "PvPMark");
			plate.PvPMark.SetActive(false);
			return root;
		}
	}
}
