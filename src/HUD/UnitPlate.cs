/*
 * A world-space plate that follows a DestructibleActor. Init binds the actor and fills the name
 * label and range tag. GetWorldPosition puts the plate HeightOffset above the actor, and returns
 * null after Reset, which unbinds the actor and hides every part.
 */
using Zenmetor.Actor;
using UnityEngine;

namespace Zenmetor.ContractKiller3.HUD
{
	public class UnitPlate : WorldPlate
	{
		public enum PlateType
		{
			Name,
			Marker
		}

		public GameObject Content;
		public GameObject[] Parts;
		public UILabel NameLabel;
		public UnitWeaponRangeTag RangeTag;
		public float HeightOffset;

		private DestructibleActor _actor;

		public void Init(DestructibleActor actor)
		{
			base.Init();
			_actor = actor;
			NameLabel.text = actor.name;
			RangeTag.Init(actor);
		}

		public override void Reset()
		{
			base.Reset();
			_actor = null;
			foreach (GameObject part in Parts)
			{
				part.SetActive(false);
			}
		}

		public void DrawPart(PlateType plateType)
		{
			// Parts is indexed by the PlateType value, so Parts[0] must be the Name part and
			// Parts[1] the Marker part.
			Parts[(int)plateType].SetActive(true);
		}

		public void HidePart(PlateType plateType)
		{
			Parts[(int)plateType].SetActive(false);
		}

		protected override Vector3? GetWorldPosition()
		{
			if (_actor == null)
			{
				return null;
			}
			return _actor.transform.position + new Vector3(0f, HeightOffset, 0f);
		}

		protected override void OnLateUpdate(bool visible)
		{
			Content.SetActive(visible);
		}
	}
}
