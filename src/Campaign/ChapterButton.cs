/*
 * Label button for one chapter: it puts "> " before the selected chapter's name, adds a locked
 * note while the chapter is closed, and reports clicks to its panel.
 */
using Zenmetor.ContractKiller3.Model;
using Zenmetor.Localization;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class ChapterButton : MonoBehaviour
	{
		public ChapterRef Chapter;
		public ChapterSelectionPanel Panel;

		public void Refresh(bool selected)
		{
			GetComponent<UILabel>().text = (selected ? "> " : "") + Strings.GetString(Chapter.lid) + (Env.play.IsChapterOpen(Chapter) ? "" : " " + Strings.GetString("LID_CHAPTER_LOCKED"));
		}

		public void OnClick()
		{
			Panel.Select(Chapter);
		}
	}
}
