/*
 * Shows how many story missions of a chapter are completed out of the total, through a localized
 * format. It can hold back the mission just completed so that its count goes up later with a
 * pulse.
 */
using System.Collections.Generic;
using System.Linq;
using Zenmetor.ContractKiller3.Game.Server;
using Zenmetor.ContractKiller3.Model;
using Zenmetor.Localization;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class IntelPlate : MonoBehaviour
	{
		public UILabel Progress;

		private ChapterRef _chapter;
		private int _completed;
		private int _total;
		private bool _completionPending;
		private float _animation = -1f;

		public void Init(ChapterRef chapter, MissionRef lastCompletedMission, List<CompletedMissionData> completedMissionsExceptLast)
		{
			_chapter = chapter;
			// With a last completed mission, the count uses the list that excludes it. A chapter
			// with 5 story missions and 2 listed shows 2 of 5, and is marked pending when that
			// mission is one of its story missions; TryPlayAnimation later raises the count to 3.
			// A null mission makes Contains false, so its id is never read.
			List<CompletedMissionData> completed = lastCompletedMission != null ? completedMissionsExceptLast : Env.play.rules.gameState.PlayerData.CompletedMissions_02;
			List<MissionRef> story = Env.play.reference.GetAll<MissionRef>().FindAll(m => m.chapter_ref == chapter && m.mission_type == MissionType.story);
			_total = story.Count;
			_completed = story.Count(m => completed.Exists(c => c.Id == m.id));
			_completionPending = story.Contains(lastCompletedMission) && !completed.Exists(c => c.Id == lastCompletedMission.id);
			SetProgress();
			Show();
		}

		public void TryPlayAnimation(MissionNodePlate plate)
		{
			if (_completionPending && plate.Chapter == _chapter)
			{
				_completionPending = false;
				_completed++;
				SetProgress();
				_animation = 0f;
			}
		}

		public bool IsAnimating()
		{
			return _animation >= 0f && gameObject.activeInHierarchy;
		}

		public void Show()
		{
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		private void Update()
		{
			if (_animation >= 0f)
			{
				// The scale pulses by up to 30% over MissionNodePlate.ANIMATION_TIME, and the
				// frame that ends the pulse sets the scale back to exactly 1.
				_animation = _animation >= 1f ? -1f : Mathf.Min(1f, _animation + Time.deltaTime / MissionNodePlate.ANIMATION_TIME);
				Progress.transform.localScale = Vector3.one * (1f + 0.3f * Mathf.Sin(Mathf.Max(_animation, 0f) * Mathf.PI));
			}
		}

		private void SetProgress()
		{
			Progress.text = Strings.GetStringFormat("LID_CHAPTER_PROGRESS", _completed, _total);
		}
	}
}
