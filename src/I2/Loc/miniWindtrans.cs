/*
 * Supplies the localized strings for the pop-up window driven by miniWind. Each public getter
 * passes one fixed term key to LocalizationManager.GetTermTranslation and returns the translation
 * for the current language. Most getters come in title and body pairs, one pair per window mode,
 * and the rest return button texts. No state is kept, so the getters can be called in any order.
 * miniWind reaches this component through GetComponent on its own GameObject, so both components
 * must sit on the same object.
 */
using UnityEngine;

namespace I2.Loc
{
public class miniWindtrans : MonoBehaviour
   {
	
	public string getTextTitleCoinsHelp()
	{
	

	   // Each key must match a term name in the localization data character for character,
	   // including spaces and spelling, and the compiler cannot catch a mismatch.
	   return LocalizationManager.GetTermTranslation("Помощь заголовок");
	}

	public string getTextTextCoinsHelp()
	{
	

	   return LocalizationManager.GetTermTranslation("Помощь текст");
	}

	public string getTextTitleCoinsAdd()
	{
	

	   return LocalizationManager.GetTermTranslation("Заголовок монетки купил");
	}

	public string getTextTextCoinsAdd()
	{
	

	   return LocalizationManager.GetTermTranslation("Текст купил монетки");
	}

	public string getTextTitleFlagAdd()
	{
	

	   return LocalizationManager.GetTermTranslation("Заголовок флажки купил");
	}

	public string getTextTextFlagAdd()
	{
	

	   return LocalizationManager.GetTermTranslation("Текст купил флажки");
	}

	public string getTextTitleFlagFailed()
	{
	

	   return LocalizationManager.GetTermTranslation("Заголовок флажки ошибка");
	}

	public string getTextTextFlagFailed()
	{
	

	   return LocalizationManager.GetTermTranslation("Текст ошибка купил флажки");
	}

	public string getTextTitleCoinsFailed()
	{
	

	   return LocalizationManager.GetTermTranslation("Заголовок монетки ошибка");
	}

	public string getTextTextCoinsFailed()
	{
	

	   return LocalizationManager.GetTermTranslation("Текст ошибка купил монетки");
	}

	public string getTextTitleWait()
	{
	

	   return LocalizationManager.GetTermTranslation("Заголовок покупка ожидание");
	}
	
	public string getTextTitleNet()
	{
	

	   return LocalizationManager.GetTermTranslation("Заголовок нет интернета");
	}

	public string getTextTextNet()
	{
	

	   return LocalizationManager.GetTermTranslation("Текст нет интернета");
	}

	public string getTextTitleRemove() 
	{
	

	   return LocalizationManager.GetTermTranslation("Отключение рекламы ошибка заголовок");
	}

	public string getTextTextRemove() 
	{
	

	   return LocalizationManager.GetTermTranslation("Отключение рекламы ошибка текст");
	}

	public string getTextTitleRemoveOK() 
	{
	

	   return LocalizationManager.GetTermTranslation("Отключение рекламы успешно заголовок");
	}

	public string getTextTextRemoveOK()
	{
	

	   return LocalizationManager.GetTermTranslation("Отключение рекламы успешно текст");
	}

	public string getTextTitleMaxxPins()
	{
	

	   return LocalizationManager.GetTermTranslation("Макс флажков ошибка заголовок");
	}

	public string getTextTextMaxxPins()
	{
	

	   return LocalizationManager.GetTermTranslation("Макс флажков ошибка текст");
	}

	public string getTextTitleMaxxPinsOK()
	{
	

	   return LocalizationManager.GetTermTranslation("Покупка макс флажков успеш заголовок");
	}

	public string getTextTextMaxxPinsOK()
	{
	

	   return LocalizationManager.GetTermTranslation("Покупка макс флажков успешно текст");
	}

	/// <summary>
	/// This getter and the next two feed the resend flow in miniWind. netFailed sets this label
	/// when a network-failure window opens, and serv_resp replaces it with the next two strings
	/// once count_serv reaches 1.
	/// </summary>
	public string getTextButtonNetReplay()
	{
	

	   return LocalizationManager.GetTermTranslation("Кнопка отрправить данные повторно");
	}

    public string getTextButtonNetExit()
	{
	

	   return LocalizationManager.GetTermTranslation("Кнопка закрыть соеденение");
	}

	public string getTextButtonNetTextExit()
	{
	

	   return LocalizationManager.GetTermTranslation("Текст для закрыть соеденение");
	}

	/// <summary>
	/// This is the shared button label that miniWind sets for most of its non-network modes.
	/// </summary>
	public string getTextButton()
	{
	

	   return LocalizationManager.GetTermTranslation("ПРОДОЛЖИТЬ");
	}
  
   }
}
