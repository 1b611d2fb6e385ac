/*
 * Base for panels that slide in from the right side of a campaign screen. Load instantiates a
 * prefab whose path ends with the concrete type's name, and Init fills the title from the mission.
 * Show or Hide start a horizontal slide that Update advances each frame. Hide ends by destroying
 * the panel, and so does any disabling of it.
 */
using Zenmetor.ContractKiller3.Model;
using Zenmetor.Localization;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public abstract class CampaignScreenSidePanel : MonoBehaviour
	{
		public const float ANIMATION_TIME = 0.3f;

		public UIWidget Background;
		public UILabel Title;
		public UILabel Info;

		protected MissionRef _mission;
		private float _from;
		private float _to;
		private float _delay;
		private float _time = 1f;
		private bool _destroyWhenHidden;

		protected static T Load<T>(PVECampaignScreen screen) where T : CampaignScreenSidePanel
		{
			GameObject view = Utils.LoadAndInstantiate(CampaignSidePanelView.RESOURCE_PATH + typeof(T).Name);
			Utils.PlaceUnderAndApplyLayer(view, screen.transform);
			return view.GetComponent<T>();
		}

		public virtual void Init(MissionRef mission, bool cheat)
		{
			_mission = mission;
			Title.text = Strings.GetString(mission.lid);
		}

		/// <summary>
		/// The multiplier scales the wait before sliding, not the slide itself, which always takes
		/// ANIMATION_TIME. With a 200-wide background the panel moves from x 580 to 380.
		/// </summary>
		public void Show(float timeMultiplier)
		{
			Move(480f + Background.width / 2f, 480f - Background.width / 2f, timeMultiplier * ANIMATION_TIME, false);
		}

		public void Hide()
		{
			Move(transform.localPosition.x, 480f + Background.width / 2f, 0f, true);
		}

		public bool IsAnimating()
		{
			return _time < 1f;
		}

		public Vector2 GetSize()
		{
			return new Vector2(Background.width, Background.height);
		}

		public virtual void OnPlayButton()
		{
		}

		private void Move(float from, float to, float delay, bool destroyWhenHidden)
		{
			_from = from;
			_to = to;
			_delay = delay;
			_time = 0f;
			_destroyWhenHidden = destroyWhenHidden;
			transform.localPosition = new Vector3(from, 0f, 0f);
		}

		private void OnDisable()
		{
			Destroy(gameObject);
		}

		protected virtual void Update()
		{
			// _delay counts down first, and _time then runs from 0 to 1 over ANIMATION_TIME.
			// IsAnimating is already true during the wait.
			if (_time < 1f && (_delay -= Time.deltaTime) <= 0f)
			{
				_time = Mathf.Min(1f, _time + Time.deltaTime / ANIMATION_TIME);
				transform.localPosition = new Vector3(Mathf.Lerp(_from, _to, _time), 0f, 0f);
				if (_time >= 1f && _destroyWhenHidden)
				{
					Destroy(gameObject);
				}
			}
		}
	}
}
