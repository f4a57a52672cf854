/*
 * Wraps tutorial text lookups: each getter passes one fixed term key to
 * LocalizationManager.GetTermTranslation and returns the text for the current language. There are
 * five numbered title terms, five numbered body terms and three button terms. No state is kept, so
 * the getters can be called in any order.
 */
using UnityEngine;
using I2.Loc;

namespace I2.Loc
{
	public class transHelp : MonoBehaviour
	{
		/// <summary>
		/// The Cyrillic keys are term names and must match the entries in the I2 source exactly,
		/// spaces included, or the lookup no longer finds the term.
		/// </summary>
		public string getTittle1(){
			return LocalizationManager.GetTermTranslation("Заголовок обучение 1");
		}

		public string getTittle2(){
			return LocalizationManager.GetTermTranslation("Заголовок обучение 2");
		}

		public string getTittle3(){
			return LocalizationManager.GetTermTranslation("Заголовок обучение 3");
		}

		public string getTittle4(){
			return LocalizationManager.GetTermTranslation("Заголовок обучение 4");
		}

		public string getTittle5(){
			return LocalizationManager.GetTermTranslation("Заголовок обучение 5");
		}

		public string getText1(){
			return LocalizationManager.GetTermTranslation("Текст обучения 1");
		}

		public string getText2(){
			return LocalizationManager.GetTermTranslation("Текст обучения 2");
		}

		public string getText3(){
			return LocalizationManager.GetTermTranslation("Текст обучения 3");
		}

		public string getText4(){
			return LocalizationManager.GetTermTranslation("Текст обучения 4");
		}

		public string getText5(){
			return LocalizationManager.GetTermTranslation("Текст обучения 5");
		}

		/// <summary>
		/// The three button getters follow the same pattern, each with its own fixed key.
		/// </summary>
		public string getButtonNext(){
			return LocalizationManager.GetTermTranslation("Кнопка обучения листать");
		}

		public string getButtonOk(){
			return LocalizationManager.GetTermTranslation("Кнопка обучения закрыть");
		}

		public string getButtonHas(){
			return LocalizationManager.GetTermTranslation("Кнопка обучения использовать");
		}
	}
}
