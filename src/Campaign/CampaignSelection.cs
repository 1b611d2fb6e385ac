/*
 * Selection marker that glides to the selected mission plate and scales toward a target scale, 1.4
 * times larger in full mode. Step spring-interpolates and snaps once within 0.5 units, which lets
 * IsTargetSelected test for exact equality. A null target hides the marker, so it stops moving.
 */
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class CampaignSelection : MonoBehaviour
	{
		public float Damping = 8f;

		private MissionNodePlate _target;
		private float _targetScale = 1f;
		private bool _fullMode;

		public bool IsTargetSelected
		{
			get { return _target == null || transform.localPosition == _target.transform.localPosition; }
		}

		public void SetTarget(MissionNodePlate target)
		{
			_target = target;
			gameObject.SetActive(target != null);
		}

		public void SetTargetScale(float scale)
		{
			_targetScale = scale;
		}

		public void ToggleFullMode(bool fullMode)
		{
			_fullMode = fullMode;
		}

		private void Update()
		{
			if (_target != null)
			{
				transform.localPosition = Step(transform.localPosition, _target.transform.localPosition);
				transform.localScale = Step(transform.localScale, Vector3.one * _targetScale * (_fullMode ? 1.4f : 1f));
			}
		}

		private Vector3 Step(Vector3 from, Vector3 to)
		{
			Vector3 next = NGUIMath.SpringLerp(from, to, Damping, Time.deltaTime);
			return (next - to).magnitude < 0.5f ? to : next;
		}
	}
}
