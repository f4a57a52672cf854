/*
 * Rebuilds the language button label: the current language name is mapped to its native spelling
 * and placed where {LAN} appears in a translated term.
 */
using I2.Loc;
using System;
using UnityEngine;

namespace I2.Loc
{
	public class menu_trans : MonoBehaviour
	{
		public menu_trans()
		{
		}

		public void OnModifyLocalization()
		{
			// Nothing is rewritten while MainTranslation is null or empty.
			if (string.IsNullOrEmpty(Localize.MainTranslation))
			{
				return;
			}
			string str = string.Empty;
			if (LocalizationManager.CurrentLanguage.Equals("English"))
			{
				str = "English";
			}
			else if (LocalizationManager.CurrentLanguage.Equals("French"))
			{
				str = "Français";
			}
			else if (LocalizationManager.CurrentLanguage.Equals("German"))
			{
				str = "Deutsch";
			}
			else if (LocalizationManager.CurrentLanguage.Equals("Spanish"))
			{
				str = "Español";
			}
			else if (LocalizationManager.CurrentLanguage.Equals("Italian"))
			{
				str = "Italiano";
			}
			else if (LocalizationManager.CurrentLanguage.Equals("Dutch"))
			{
				str = "Nederlands";
			}
			else if (LocalizationManager.CurrentLanguage.Equals("Russia"))
			{
				str = "Русский";
			}
			else if (LocalizationManager.CurrentLanguage.Equals("Portuguese"))
			{
				str = "Português";
			}
			else if (LocalizationManager.CurrentLanguage.Equals("Danish"))
			{
				str = "Dansk";
			}
			else if (LocalizationManager.CurrentLanguage.Equals("Hungarian"))
			{
				str = "Magyar";
			}
			// For example, CurrentLanguage "German" puts "Deutsch" into {LAN}; a language missing
			// from the list above puts an empty string there.
			Localize.MainTranslation = LocalizationManager.GetTermTranslation("Кнопка язык", false).Replace("{LAN}", str);
		}
	}
}
