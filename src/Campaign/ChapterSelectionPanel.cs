/*
 * Lists chapters as buttons ordered by their order value and reports picks to a callback. Buttons
 * are built on the first Init only and reused afterwards; each Init clears the selection and shows
 * the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmetor.ContractKiller3.Model;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class ChapterSelectionPanel : MonoBehaviour
	{
		private readonly List<ChapterButton> _buttons = new List<ChapterButton>();
		private Action<ChapterRef> _onChapterSelected;
		private ChapterRef _selected;

		public void Init(Action<ChapterRef> onChapterSelected)
		{
			_onChapterSelected = onChapterSelected;
			_selected = null;
			Show();
			if (_buttons.Count == 0)
			{
				foreach (ChapterRef chapter in Env.play.reference.GetAll<ChapterRef>().OrderBy(c => c.order))
				{
					ChapterButton button = Views.Label(transform, "ChapterButton").gameObject.AddComponent<ChapterButton>();
					button.Chapter = chapter;
					button.Panel = this;
					_buttons.Add(button);
				}
			}
			Refresh();
		}

		/// <summary>
		/// Picking the chapter already selected does nothing, and null clears the selection without
		/// calling back.
		/// </summary>
		public void Select(ChapterRef chapter)
		{
			if (chapter != _selected)
			{
				_selected = chapter;
				Refresh();
				if (chapter != null)
				{
					_onChapterSelected(chapter);
				}
			}
		}

		public void Show()
		{
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		public void Refresh()
		{
			_buttons.ForEach(b => b.Refresh(b.Chapter == _selected));
		}
	}
}
