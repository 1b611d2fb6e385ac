/*
 * Labels one weapon parameter. The name comes from key LID_ plus the upper-cased id, and the value
 * uses format "0.##", so 2.5 shows as 2.5 and 3.14159 as 3.14.
 */
using Zenmetor.Localization;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class WeaponParameterPlate : MonoBehaviour
	{
		public UILabel NameLabel;
		public UILabel ValueLabel;

		public void Init(PlayerWeaponDescriptor descriptor, string parameterId)
		{
			NameLabel.text = Strings.GetString("LID_" + parameterId.ToUpper());
			ValueLabel.text = descriptor.GetParameter(parameterId).ToString("0.##");
		}
	}
}
