/*
 * Overlay shown only while a chapter is closed, naming the mission that opens it. While active it
 * checks every frame and calls the change callback on each frame in which the chapter is open.
 */
using System;
using Zenmetor.ContractKiller3.Model;
using Zenmetor.Localization;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class ChapterInfoOverlayPlate : MonoBehaviour
	{
		public UILabel Label;

		private ChapterRef _chapter;
		private Action _onChanged;

		public void Init(ChapterRef chapter, Action onChanged)
		{
			_chapter = chapter;
			_onChanged = onChanged;
			gameObject.SetActive(!Env.play.IsChapterOpen(chapter));
			if (IsActive())
			{
				Label.text = Strings.GetStringFormat("LID_CHAPTER_CLOSED", Strings.GetString(Env.play.reference.Get<MissionRef>(chapter.open_after).lid));
			}
		}

		public bool IsActive()
		{
			return gameObject.activeSelf;
		}

		private void Update()
		{
			if (Env.play.IsChapterOpen(_chapter))
			{
				_onChanged();
			}
		}
	}
}
