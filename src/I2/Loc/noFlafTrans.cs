/*
 * Text helpers for a localized prompt: sum_tex fills the {SUM} and {SUMCY} placeholders of one
 * button term, and textLocalization blanks {SUMPOINT} in Localize.MainTranslation.
 */
using System;
using UnityEngine;

namespace I2.Loc
{

public class noFlafTrans : MonoBehaviour
{ 
	public void textLocalization()
	{   
		if (string.IsNullOrEmpty(Localize.MainTranslation)) return;

	  string Resp =string.Empty;

	  Localize.MainTranslation = Localize.MainTranslation.Replace("{SUMPOINT}", Resp );

	}

	public string sum_tex()
	{
	 // money_price[4] is read from statics on /mainCore, so that object must exist when this runs.
	 return LocalizationManager.GetTermTranslation("Кнопка купить Кончились флажки").Replace("{SUM}", "150").Replace("{SUMCY}", GameObject.Find("/mainCore").GetComponent<statics>().money_price[4]);
	}

	public string tittle()
	{
		
	
	   return LocalizationManager.GetTermTranslation("Заголовок напомнить");
	}

	public string text()
	{
		
	
	   return LocalizationManager.GetTermTranslation("Текст напомнить");
	}
}
}
