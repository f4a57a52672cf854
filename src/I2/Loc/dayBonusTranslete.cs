/*
 * Fills the {NUMBER} placeholder of a translated term with a day number.
 */
using UnityEngine;

namespace I2.Loc
{
	public class dayBonusTranslete : MonoBehaviour {

		public string getDay(int day)
		{
			return LocalizationManager.GetTermTranslation("Номер дня ЕБ", false).Replace("{NUMBER}", day.ToString());
		}


	}
}
