/*
 * Runs the language picker. st fills seven rows from statics.LocalizationArr, hides all but each
 * row's own flag, and selects the row whose name matches statics.userInfo.localeACTIV. Each select
 * switches LocalizationManager.CurrentLanguage at once as a preview. accept stores the native name
 * in localeACTIV and posts the language to the server, while exit switches back to the language
 * named by localeACTIV. Both accept and exit close the window through
 * crossAndSoc.destroy_language.
 */
using I2.Loc;
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Language picker popup. loc holds the picked index until accept runs; wasSelected makes the first select
/// call skip the title update.
/// </summary>
public class content_lang : MonoBehaviour
{
	/// <summary>
	/// Toggle index of the picked row, from 0 to 6. It starts at 0, so accept with no selection
	/// chooses English.
	/// </summary>
	private int loc;

	private bool wasSelected;

	public content_lang()
	{
	}

	/// <summary>
	/// localeACTIV holds the native name and CurrentLanguage the I2 name. localeACTIV is updated
	/// even when HasLanguage fails, and in that case the current language stays as it was.
	/// </summary>
	private void accept()
	{
		if (this.loc == 0)
		{
			statics.userInfo.localeACTIV = "English";
			if (LocalizationManager.HasLanguage("English", true, true))
			{
				LocalizationManager.CurrentLanguage = "English";
			}
		}
		else if (this.loc == 1)
		{
			statics.userInfo.localeACTIV = "Français";
			if (LocalizationManager.HasLanguage("French", true, true))
			{
				LocalizationManager.CurrentLanguage = "French";
			}
		}
		else if (this.loc == 3)
		{
			statics.userInfo.localeACTIV = "Deutsch";
			if (LocalizationManager.HasLanguage("German", true, true))
			{
				LocalizationManager.CurrentLanguage = "German";
			}
		}
		else if (this.loc == 2)
		{
			statics.userInfo.localeACTIV = "Español";
			if (LocalizationManager.HasLanguage("Spanish", true, true))
			{
				LocalizationManager.CurrentLanguage = "Spanish";
			}
		}
		else if (this.loc == 4)
		{
			statics.userInfo.localeACTIV = "Italiano";
			if (LocalizationManager.HasLanguage("Italian", true, true))
			{
				LocalizationManager.CurrentLanguage = "Italian";
			}
		}
		else if (this.loc == 5)
		{
			statics.userInfo.localeACTIV = "Русский";
			if (LocalizationManager.HasLanguage("Russia", true, true))
			{
				LocalizationManager.CurrentLanguage = "Russia";
			}
		}
		else if (this.loc == 6)
		{
			statics.userInfo.localeACTIV = "Português";
			if (LocalizationManager.HasLanguage("Portuguese", true, true))
			{
				LocalizationManager.CurrentLanguage = "Portuguese";
			}
		}
		// The coroutine sends CurrentLanguage, not localeACTIV, so the server gets for example
		// "German" rather than "Deutsch".
		base.StartCoroutine(this.send_localization());
		GameObject.Find("/CrossAndSoc").GetComponent<crossAndSoc>().destroy_language();
	}

	/// <summary>
	/// Undoes the preview made by select. A localeACTIV value that is not in this list leaves the
	/// previewed language in place.
	/// </summary>
	private void exit()
	{
		if (statics.userInfo.localeACTIV.Equals("English"))
		{
			if (LocalizationManager.HasLanguage("English", true, true))
			{
				LocalizationManager.CurrentLanguage = "English";
			}
		}
		else if (statics.userInfo.localeACTIV.Equals("Français"))
		{
			if (LocalizationManager.HasLanguage("French", true, true))
			{
				LocalizationManager.CurrentLanguage = "French";
			}
		}
		else if (statics.userInfo.localeACTIV.Equals("Deutsch"))
		{
			if (LocalizationManager.HasLanguage("German", true, true))
			{
				LocalizationManager.CurrentLanguage = "German";
			}
		}
		else if (statics.userInfo.localeACTIV.Equals("Español"))
		{
			if (LocalizationManager.HasLanguage("Spanish", true, true))
			{
				LocalizationManager.CurrentLanguage = "Spanish";
			}
		}
		else if (statics.userInfo.localeACTIV.Equals("Italiano"))
		{
			if (LocalizationManager.HasLanguage("Italian", true, true))
			{
				LocalizationManager.CurrentLanguage = "Italian";
			}
		}
		else if (statics.userInfo.localeACTIV.Equals("Русский"))
		{
			if (LocalizationManager.HasLanguage("Russia", true, true))
			{
				LocalizationManager.CurrentLanguage = "Russia";
			}
		}
		else if (statics.userInfo.localeACTIV.Equals("Português") && LocalizationManager.HasLanguage("Portuguese", true, true))
		{
			LocalizationManager.CurrentLanguage = "Portuguese";
		}
		GameObject.Find("/CrossAndSoc").GetComponent<crossAndSoc>().destroy_language();
	}

	/// <summary>
	/// For row gm at index j, hides flag0 to flag9 except flagj, so row 2 keeps only flag2. If the
	/// row's nameTX text equals localeACTIV, j becomes the group's SelectedIndex. The name check
	/// sits inside the loop but does not depend on i.
	/// </summary>
	private void flag_true(int j, GameObject gm)
	{
		for (int i = 0; i < 10; i++)
		{
			if (i != j)
			{
				gm.transform.Find(string.Concat("flag", i)).gameObject.SetActive(false);
			}
			if (gm.transform.Find("nameTX").GetComponent<tk2dTextMesh>().text.Equals(statics.userInfo.localeACTIV))
			{
				base.GetComponent<tk2dUIToggleButtonGroup>().SelectedIndex = j;
			}
		}
	}

	/// <summary>
	/// Posts do, uid and localeACTIV to ini.php, with localeACTIV filled from the I2 name in
	/// CurrentLanguage. On an error the form and URL go to netFailed, and the request is disposed
	/// either way.
	/// </summary>
	private IEnumerator send_localization()
	{
		string localeACTIV;
		WWWForm form = new WWWForm();
		form.AddField("do", "localization");
		form.AddField("uid", statics.userInfo.id);
		localeACTIV = I2.Loc.LocalizationManager.CurrentLanguage;
		form.AddField("localeACTIV", localeACTIV);
		WWW www = new WWW(statics.userOptions._url_server + "php/" + statics.userOptions._url_server_vers_php + "/ini.php", form);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			statics._crossAndSoc.netFailed(form, statics.userOptions._url_server + "php/" + statics.userOptions._url_server_vers_php + "/ini.php", false, null);
		}
		www.Dispose();
	}

	private void select(tk2dUIToggleButtonGroup tbg)
	{
		UnityEngine.Debug.Log(tbg.SelectedIndex);
		string str = string.Empty;
		// Index order is English 0, Français 1, Español 2, Deutsch 3, Italiano 4, Русский 5,
		// Português 6, the same order accept uses for loc. Any other index leaves loc unchanged
		// and str empty.
		if (tbg.SelectedIndex == 0)
		{
			this.loc = 0;
			str = "English";
			if (LocalizationManager.HasLanguage("English", true, true))
			{
				LocalizationManager.CurrentLanguage = "English";
			}
		}
		else if (tbg.SelectedIndex == 1)
		{
			this.loc = 1;
			str = "Français";
			if (LocalizationManager.HasLanguage("French", true, true))
			{
				LocalizationManager.CurrentLanguage = "French";
			}
		}
		else if (tbg.SelectedIndex == 3)
		{
			this.loc = 3;
			str = "Deutsch";
			if (LocalizationManager.HasLanguage("German", true, true))
			{
				LocalizationManager.CurrentLanguage = "German";
			}
		}
		else if (tbg.SelectedIndex == 2)
		{
			this.loc = 2;
			str = "Español";
			if (LocalizationManager.HasLanguage("Spanish", true, true))
			{
				LocalizationManager.CurrentLanguage = "Spanish";
			}
		}
		else if (tbg.SelectedIndex == 4)
		{
			this.loc = 4;
			str = "Italiano";
			if (LocalizationManager.HasLanguage("Italian", true, true))
			{
				LocalizationManager.CurrentLanguage = "Italian";
			}
		}
		else if (tbg.SelectedIndex == 5)
		{
			this.loc = 5;
			str = "Русский";
			if (LocalizationManager.HasLanguage("Russia", true, true))
			{
				LocalizationManager.CurrentLanguage = "Russia";
			}
		}
		else if (tbg.SelectedIndex == 6)
		{
			this.loc = 6;
			str = "Português";
			if (LocalizationManager.HasLanguage("Portuguese", true, true))
			{
				LocalizationManager.CurrentLanguage = "Portuguese";
			}
		}
		// The first call only sets wasSelected and leaves the title as st wrote it. Every later selection
		// rewrites the title with the picked native name.
		if (!this.wasSelected)
		{
			this.wasSelected = true;
		}
		else
		{
			this.tittle_l(str);
		}
	}

	private void st()
	{
		// Only rows language_0 to language_6 are filled, from the first seven entries of
		// LocalizationArr. Each row's name must be set before flag_true runs, because flag_true
		// compares that name to localeACTIV.
		for (int i = 0; i < 7; i++)
		{
			base.transform.Find(string.Concat("language_", i, "/nameTX")).GetComponent<tk2dTextMesh>().text = statics.LocalizationArr[i];
			this.flag_true(i, base.transform.Find(string.Concat("language_", i)).gameObject);
		}
		// The title shows the saved native name, not the previewed one; tittle_l later rewrites it
		// with the same term and the picked name.
		GameObject.Find("/language/tittle").GetComponent<tk2dTextMesh>().text = LocalizationManager.GetTermTranslation("Заголовок смены языка", false).Replace("{LAN}", statics.userInfo.localeACTIV);
		base.transform.parent.GetComponent<tk2dUIScrollableArea>().ContentLength = 0f;
	}

	private void Start()
	{
		this.st();
	}

	private void tittle_l(string _localeACTIV)
	{
		GameObject.Find("/language/tittle").GetComponent<tk2dTextMesh>().text = LocalizationManager.GetTermTranslation("Заголовок смены языка", false).Replace("{LAN}", _localeACTIV);
	}
}
