  /*
   * Shows a unit's distance to the player in whole metres while the global distance-visibility
   * message says so. Init binds the tag to an actor. For an actor that is not a unit, the label
   * stays hidden for good, because the visibility handler returns early without a unit.
   */
  using Zenmetor.Actor;
using UnityEngine;

namespace Zenmetor.ContractKiller3.HUD
{
	public class UnitWeaponRangeTag : MonoBehaviour, 
		MessageDistanceToEnemyVisibilityChanged.ISubscriber
	{
		public LabelLocalization DistanceLabel;
		
		private Unit _unit;
		private DistanceToPlayerBehaviour _distanceToPlayerBehaviour;

		private int _distance;
		private bool _visible;

		void Start()
		{
			GameMessenger.Get<MessageDistanceToEnemyVisibilityChanged>().Subscribe(this);
		}

		void OnDestroy()
		{
			_unit = null;
			_distanceToPlayerBehaviour = null;
			GameMessenger.Get<MessageDistanceToEnemyVisibilityChanged>().Unsubscribe(this);
		}

		void Update()
		{
			if (!_visible)
			{
				return;
			}
			
			// The label text is rebuilt only when the truncated distance changes, e.g. 12.7
			// becomes 12 and reads 12m.
			if (_distance != (int)_distanceToPlayerBehaviour.Distance)
			{
				_distance = (int)_distanceToPlayerBehaviour.Distance;
				DistanceLabel.nonLocalizedText = string.Format("{0}m", _distance);
			}
		}

		public void Init(DestructibleActor actor)
		{
			_unit = actor as Unit;
			if (_unit == null)
			{
				_visible = false;
				DistanceLabel.gameObject.SetActive(false);
				return;
			}
			_distanceToPlayerBehaviour = _unit.distanceToPlayerBehaviour;
			OnDistanceToEnemyVisibilityChanged();
		}

		public void OnDistanceToEnemyVisibilityChanged()
		{
			if (_unit == null)
			{
				return;
			}

			_visible = GameMessenger.Get<MessageDistanceToEnemyVisibilityChanged>().Visible;
			DistanceLabel.gameObject.SetActive(_visible);
		}
	}

}
