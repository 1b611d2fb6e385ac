/*
 * Plate for one map node that can hold several missions, kept sorted by order number, with the
 * first shown as its marker text. It plays three scale animations: a completion pulse, a shrink to
 * nothing and a grow from nothing. In LateUpdate it keeps the marker inside an optional
 * restriction widget.
 */
using System.Collections.Generic;
using Zenmetor.ContractKiller3.Model;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class MissionNodePlate : TreeNodePlate
	{
		public const float ANIMATION_TIME = 0.5f;

		public UILabel Marker;
		public GameObject RecommendedMark;
		public GameObject PvPMark;

		private readonly List<MissionRef> _missions = new List<MissionRef>();
		private UIWidget _markerZone;
		private float _animation = -1f;
		private int _animationKind;

		public ChapterRef Chapter { get; set; }

		public bool IsPVP
		{
			get { return PvPMark.activeSelf; }
			set { PvPMark.SetActive(value); }
		}

		public MissionRef CurrentMission
		{
			get { return _missions.Count > 0 ? _missions[0] : null; }
		}

		public bool IsShown
		{
			get { return gameObject.activeSelf; }
		}

		public bool CanBeSelected
		{
			get { return IsShown && CurrentMission != null; }
		}

		public bool IsKeyMission
		{
			get { return CurrentMission.key; }
		}

		public void SetMarkerRestrictionWidget(UIWidget widget)
		{
			_markerZone = widget;
		}

		public void SetShown(bool shown)
		{
			gameObject.SetActive(shown);
		}

		public void AddMission(MissionRef mission)
		{
			// New missions go after any with the same order number: orders [1, 3] plus a 3 give
			// [1, 3, 3], and plus a 2 give [1, 2, 3].
			int index = _missions.FindIndex(m => m.order_number > mission.order_number);
			_missions.Insert(index < 0 ? _missions.Count : index, mission);
			Refresh();
		}

		public void RemoveMission(MissionRef mission)
		{
			_missions.Remove(mission);
			Refresh();
		}

		public void SetRecommended()
		{
			// Checks all plates under the same parent, including inactive ones. This plate gets
			// the mark, and other plates keep theirs only if they belong to another chapter, so
			// this chapter is left with this mark alone.
			foreach (MissionNodePlate plate in transform.parent.GetComponentsInChildren<MissionNodePlate>(true))
			{
				plate.RecommendedMark.SetActive(plate == this || (plate.RecommendedMark.activeSelf && plate.Chapter != Chapter));
			}
		}

		public void PlayCompletion()
		{
			Animate(0);
		}

		public void PlayDisappear()
		{
			Animate(1);
		}

		public void PlayAppear()
		{
			Animate(2);
		}

		public bool IsAnimating()
		{
			return _animation >= 0f && gameObject.activeInHierarchy;
		}

		/// <summary>
		/// Kinds are 0 for completion, 1 for disappear and 2 for appear. Calling Update at once
		/// applies the first scale in this frame, so an appearing plate starts at zero.
		/// </summary>
		private void Animate(int kind)
		{
			_animationKind = kind;
			_animation = 0f;
			Update();
		}

		private void Update()
		{
			if (_animation >= 0f)
			{
				float t = _animation;
				transform.localScale = Vector3.one * (_animationKind == 0 ? 1f + 0.3f * Mathf.Sin(t * Mathf.PI) : _animationKind == 1 ? 1f - t : t);
				// The scale for t is applied before t advances, so the last frame shows t equal to
				// 1 and the following frame stops the animation. That last frame leaves scale 0
				// after disappear and 1 after appear.
				_animation = t >= 1f ? -1f : Mathf.Min(1f, t + Time.deltaTime / ANIMATION_TIME);
			}
		}

		private void LateUpdate()
		{
			if (_markerZone != null)
			{
				// Treats the zone widget's position as its centre. With the zone at x 0, width 400
				// and scale 1, a plate at x 350 gets its marker at x 200.
				Vector3 c = _markerZone.transform.position, s = _markerZone.transform.lossyScale, p = transform.position;
				float w = _markerZone.width * s.x / 2f, h = _markerZone.height * s.y / 2f;
				Marker.transform.position = new Vector3(Mathf.Clamp(p.x, c.x - w, c.x + w), Mathf.Clamp(p.y, c.y - h, c.y + h), p.z);
			}
		}

		private void Refresh()
		{
			transform.localScale = Vector3.one;
			Marker.gameObject.SetActive(CurrentMission != null);
			Marker.text = CurrentMission != null ? CurrentMission.id : null;
		}
	}
}
