/*
 * Localizes the sibling UILabel once, in Awake, when Key is non-empty; setting Key later changes
 * nothing. nonLocalizedText reads and writes the label's text directly.
 */
using Zenmetor.Localization;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class LabelLocalization : MonoBehaviour
	{
		public string Key;

		public string nonLocalizedText
		{
			get { return GetComponent<UILabel>().text; }
			set { GetComponent<UILabel>().text = value; }
		}

		private void Awake()
		{
			if (!string.IsNullOrEmpty(Key))
			{
				nonLocalizedText = Strings.GetString(Key);
			}
		}
	}
}
