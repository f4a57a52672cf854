/*
 * Handles the options menu: buttons open or close other windows through crossAndSoc and statics,
 * start social login and invites through apiScript, open external pages, and toggle global sound.
 * Start sets the first button visibility from the AudioListener volume and statics.userOptions.
 * Sound changes apply locally at once and are then posted to the server. Buttons are found by
 * child name under this object, so the scene names must match these strings.
 */
using System;
using System.Collections;
using UnityEngine;

namespace I2.Loc
{
	public class menu : MonoBehaviour
	{
		public menu()
		{
		}

		/// <summary>
		/// Result callback for the invite request sent in next_f; both the flag and the returned
		/// string are ignored.
		/// </summary>
		private void api_invate_fr(bool resp, string str)
		{
		}

		/// <summary>
		/// Callback passed to isHasResponseSocNEW in Start: true hides ButtonFB and false shows it.
		/// Start also sets ButtonFB after registering this callback, so the final state depends on
		/// which of the two runs last.
		/// </summary>
		private void api_Start(bool resp)
		{
			if (resp)
			{
				base.gameObject.transform.Find("ButtonFB").gameObject.SetActive(false);
				return;
			}
			base.gameObject.transform.Find("ButtonFB").gameObject.SetActive(true);
		}

		private void Contacts()
		{
		}

		private void exit()
		{
			GameObject.Find("/CrossAndSoc").GetComponent<crossAndSoc>().destroy_Option();
		}

		private void FAQ()
		{
			GameObject.Find("mainCore").GetComponent<statics>().addHelp();
		}

		private void INVAITE()
		{
			// Invites run in two steps: takeParentNew runs first, and next_f sends the invite only
			// if that step reports success.
			GameObject.Find("/mainCore").GetComponent<apiScript>().takeParentNew(new apiScript.delegate_takeParent(this.next_f));
		}

		private void laung()
		{
			GameObject.Find("/CrossAndSoc").GetComponent<crossAndSoc>().add_language();
		}

		private void Like()
		{
			Application.OpenURL("https://www.facebook.com/hotcoldtrivia/");
		}

		private void next_f(bool resp)
		{
			// On false nothing changes, so the FB button and the login button keep their state.
			if (resp)
			{
				GameObject.Find("/mainCore").GetComponent<apiScript>().invaite_frends(new apiScript.delegate_invaite_frends(this.api_invate_fr), LocalizationManager.GetTermTranslation("АПИ текст пригласить из окна почта", false), string.Empty, null);
				base.gameObject.transform.Find("ButtonFB").gameObject.SetActive(false);
				GameObject.Find("/mainCore").GetComponent<statics>().visible_button_loggin(true);
			}
		}

		private void onFB()
		{
			GameObject.Find("mainCore").GetComponent<statics>().FBlogin();
			base.gameObject.transform.Find("ButtonFB").gameObject.SetActive(false);
		}

		private void Rate()
		{
			if (statics.userOptions.DEVISE.Equals("ANDROID"))
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.peltatix.hotcold");
			}
		}

		private void Restore()
		{
		}

		private void SoundOFF()
		{
			// Volume 1 pairs with ButtonSoundON shown, the same pairing Start uses; this handler
			// sends 1 to the server and SoundON sends 0.
			AudioListener.volume = 1f;
			base.gameObject.transform.Find("ButtonSoundOFF").gameObject.SetActive(false);
			base.gameObject.transform.Find("ButtonSoundON").gameObject.SetActive(true);
			base.StartCoroutine(this.sound_server(1));
		}

		private void SoundON()
		{
			AudioListener.volume = 0f;
			base.gameObject.transform.Find("ButtonSoundON").gameObject.SetActive(false);
			base.gameObject.transform.Find("ButtonSoundOFF").gameObject.SetActive(true);
			base.StartCoroutine(this.sound_server(0));
		}

		private IEnumerator sound_server(int i)
		{
			WWWForm form = new WWWForm();
			form.AddField("do", "sound_server");
			form.AddField("uid", statics.userInfo.id);
			form.AddField("sound", i);
			// Posts do, uid and sound to ini.php under the versioned php folder; on a network
			// error the same form and URL go to netFailed.
			WWW www = new WWW(statics.userOptions._url_server + "php/" + statics.userOptions._url_server_vers_php + "/ini.php", form);
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				statics._crossAndSoc.netFailed(form, statics.userOptions._url_server + "php/" + statics.userOptions._url_server_vers_php + "/ini.php", false, null);
			}
		}

		private void Start()
		{
			GameObject.Find("/mainCore").GetComponent<apiScript>().isHasResponseSocNEW(new apiScript.delegate_isHasResponseSoc(this.api_Start));
			// This is an exact comparison, so any volume other than 1, not only 0, shows
			// ButtonSoundOFF.
			if (AudioListener.volume == 1f)
			{
				base.gameObject.transform.Find("ButtonSoundOFF").gameObject.SetActive(false);
				base.gameObject.transform.Find("ButtonSoundON").gameObject.SetActive(true);
			}
			else
			{
				base.gameObject.transform.Find("ButtonSoundON").gameObject.SetActive(false);
				base.gameObject.transform.Find("ButtonSoundOFF").gameObject.SetActive(true);
			}
			if (statics.userOptions.DEVISE.Equals("WEB") && (statics.userOptions.soc.Equals("OK") || statics.userOptions.soc.Equals("VK")))
			{
				base.gameObject.transform.Find("ButtonRate").gameObject.SetActive(false);
				base.gameObject.transform.Find("ButtonLike").gameObject.SetActive(false);
			}
			// This check runs after the WEB check, so when open_soc_network is true ButtonLike is
			// shown again even if it was hidden just above.
			if (statics.userOptions.open_soc_network)
			{
				base.gameObject.transform.Find("ButtonINVAITE").gameObject.SetActive(true);
				base.gameObject.transform.Find("ButtonLike").gameObject.SetActive(true);
				base.gameObject.transform.Find("ButtonFB").gameObject.SetActive(true);
				return;
			}
			base.gameObject.transform.Find("ButtonINVAITE").gameObject.SetActive(false);
			base.gameObject.transform.Find("ButtonLike").gameObject.SetActive(false);
			base.gameObject.transform.Find("ButtonFB").gameObject.SetActive(false);
		}
	}
}
