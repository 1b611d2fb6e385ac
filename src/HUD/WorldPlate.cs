  /*
   * Base for HUD elements that follow a world point. Each LateUpdate asks the subclass for a world
   * position and projects it into HUD camera space. It scales the element by distance and camera
   * field of view, then reports visibility to OnLateUpdate. The HUD camera is static and shared,
   * with live plates counted. Init and Reset show and hide the object.
   */
  using Zenmetor.ContractKiller3.Host;
using Zenmetor.ContractKiller3.Model;
using UnityEngine;

namespace Zenmetor.ContractKiller3.HUD
{
	public abstract class WorldPlate : MonoBehaviour 
	{

		private static Camera _hudCamera = null;
		private static int _plateCount = 0;

		private float _minDistance;
		private float _maxDistance;
		private float _minDistanceMultiplyer;
		private float _maxDistanceMultiplyer;
		private float _minFov;
		private float _maxFov;
		private float _minFovMultiplyer;
		private float _maxFovMultiplyer;

		/// <summary>
		/// Hook for subclasses; visible is false when there is no world position.
		/// </summary>
		protected virtual void OnLateUpdate(bool visible)
		{
		}

		protected virtual void Awake()
		{
			_plateCount++;
			if (_hudCamera == null)
			{
				_hudCamera = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("HUD"));
				Assertion.Check(_hudCamera != null, "Cannot find HUD camera");
			}

			// The eight scaling limits are read from reference data once per plate on wake.
			_minDistance = RefUtils.GetFloat(Env.play.reference, "unit_plate_min_distance");
			_maxDistance = RefUtils.GetFloat(Env.play.reference, "unit_plate_max_distance");

			_minDistanceMultiplyer = RefUtils.GetFloat(Env.play.reference, "unit_plate_min_distance_multiplyer");
			_maxDistanceMultiplyer = RefUtils.GetFloat(Env.play.reference, "unit_plate_max_distance_multiplyer");

			_minFov = RefUtils.GetFloat(Env.play.reference, "unit_plate_min_fov");
			_maxFov = RefUtils.GetFloat(Env.play.reference, "unit_plate_max_fov");

			_minFovMultiplyer = RefUtils.GetFloat(Env.play.reference, "unit_plate_min_fov_multiplyer");
			_maxFovMultiplyer = RefUtils.GetFloat(Env.play.reference, "unit_plate_max_fov_multiplyer");
		}

		protected virtual void LateUpdate()
		{
			bool visible;
			Vector3? worldPosition = GetWorldPosition();
			if (worldPosition != null)
			{
				float distance;
				Vector3 menuSpacePos = Utils.TransformCoordFromMainCameraSpace(_hudCamera, worldPosition.Value, out distance, out visible);
				float fov = GameplayController.PlayerController.PlayerCameraController.Camera.fieldOfView;
				transform.position = menuSpacePos;
				float scale = GetScale(distance, fov);
				transform.localScale = scale * Vector3.one;
			}
			else
			{
				// A null position leaves position and scale as they were.
				visible = false;
			}

			OnLateUpdate(visible);
		}

		protected abstract Vector3? GetWorldPosition();

		private void OnDestroy()
		{
			// Cleared when the last plate is destroyed, so the next plate to wake looks the camera
			// up again.
			_plateCount--;
			if (_plateCount == 0)
			{
				_hudCamera = null;
			}
		}

		public virtual void Init()
		{
			gameObject.SetActive(true);
		}

		public virtual void Reset()
		{
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Multiplies two factors, each a lerp between its multipliers. Example: min distance 10,
		/// max 50 and distance 30 give 0.5, and multipliers 1 and 0.5 then give 0.75. Unity's Lerp
		/// clamps, so values past either limit use the end multiplier.
		/// </summary>
		private float GetScale(float distance, float fov)
		{
			float scale = 1.0f;
			float distanceRes = NormalizeValue(_minDistance, _maxDistance, distance);
			scale *= Mathf.Lerp(_minDistanceMultiplyer, _maxDistanceMultiplyer, distanceRes);

			float fovRes = NormalizeValue(_minFov, _maxFov, fov);
			scale *= Mathf.Lerp(_minFovMultiplyer, _maxFovMultiplyer, fovRes);

			return scale;
		}

		private static float NormalizeValue(float min, float max, float val)
		{
			return (val - min) / (max - min);
		}

	}

}
