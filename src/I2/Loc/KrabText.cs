using UnityEngine;

namespace I2.Loc
{
/// <summary>
/// Translated texts of the crab and the start location, read from I2 terms.
/// </summary>
public class KrabText : MonoBehaviour
   {

	public string getYouLevelStartLoc()
	{
	   return LocalizationManager.GetTermTranslation("Ваш уровень").Replace("{LEVEL}", statics.userInfo.level.ToString());
	}

	public string getMaximumStartLoc()
	{
	   return LocalizationManager.GetTermTranslation("Флажков максимум");
	}

	public string getTimer(string time)
	{
	   return LocalizationManager.GetTermTranslation("Флажки через").Replace("{TIME}", time);
	}

	/// <summary>
	/// The crab's words for the closeness band of coreGame.smena_kraba; each band has two texts,
	/// and the one just shown is not taken again.
	/// </summary>
	public string getTextBablKrab(float progressBarValu, string oldText)
	{
	   string band;
	   if (progressBarValu < 0.09f) {
		band = "Краб очень холодно";
	   } else if (progressBarValu < 0.291f) {
		band = "Краб холодно";
	   } else if (progressBarValu < 0.391f) {
		band = "Краб тепло";
	   } else if (progressBarValu < 0.691f) {
		band = "Краб горячо";
	   } else if (progressBarValu < 0.99f) {
		band = "Краб очень горячо";
	   } else {
		band = "Краб попал";
	   }
	   string text = LocalizationManager.GetTermTranslation(band + " " + Random.Range(1, 3));
	   if (text == oldText) {
		text = LocalizationManager.GetTermTranslation(band + (text == LocalizationManager.GetTermTranslation(band + " 1") ? " 2" : " 1"));
	   }
	   return text;
	}

	public string getTextBablKrabBonus()
	{
	   return LocalizationManager.GetTermTranslation("Краб сундук");
	}

	public string getTextBablKrabBonusTitlle()
	{
	   return LocalizationManager.GetTermTranslation("Заголовок сундук");
	}

   }
}
