/*
 * Claim adds 50 through statics.mony_plus and closes the window via crossAndSoc.destroy_fbFirst.
 * Share asks apiScript.takeParentNew and, on a true response, downloads a posting image, attaches
 * it as PNG with a localized level message, and hands it to apiScript.shareIMGSOC. The share
 * result is reported to the server as firstfb_ok_fb or firstfb_error_fb, and a failure of that
 * report is only logged.
 */
using UnityEngine;
using System.Collections;

public class firstFB : MonoBehaviour {

	/// <summary>
	/// share
	/// </summary>
	public void share()
	{
		
		GameObject.Find ("/mainCore").GetComponent<apiScript> ().takeParentNew (topFR_response);
		
	}
	
	/// <summary>
	/// claim
	/// </summary>
	public void claim()
	{
		
		GameObject.Find ("/mainCore").GetComponent<statics> ().mony_plus (50);
		GameObject.Find ("/CrossAndSoc").GetComponent<crossAndSoc>().destroy_fbFirst();
		
	}

	/// <summary>
	/// topFR_response
	/// </summary>
	private void topFR_response(bool resp)
	{
		// Only a true result starts the share; the coroutine is started by its name string, so
		// renaming StartbuttonShare breaks this call.
		if (resp)
			StartCoroutine ("StartbuttonShare");
	}
	
	/// <summary>
	/// StartbuttonShare
	/// </summary>
	private IEnumerator  StartbuttonShare()
	{
		
		// The image name joins posting_url and the current language with "_", e.g. "lvl" and
		// "English" request "lvl_English.jpg".
		WWW www = new WWW ("http://images.example/hotcould/posting/" + statics.userOptions.posting_url+ "_" + I2.Loc.LocalizationManager.CurrentLanguage + ".jpg");
		
		yield return www;
		
		// A failed download is reported as a failed share, and nothing is posted.
		if (!string.IsNullOrEmpty (www.error)) {
			resp_share (false);
			yield break;
		}
		
		// Re-encodes the downloaded texture as PNG for the form's image field.
		var screenshot = www.texture.EncodeToPNG();
		
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddBinaryData("image", screenshot, "InteractiveConsole.png");
		
 
		// The same message goes into the form and is also passed separately to shareIMGSOC.
		string str_share = I2.Loc.LocalizationManager.GetTermTranslation ("АПИ текст на кнопку уровень пройден", false).Replace("{LEVEL}", statics.userInfo.level.ToString());
		wwwForm.AddField ("message", str_share);
		
		GameObject.Find ("/mainCore").GetComponent<apiScript> ().shareIMGSOC (resp_share, str_share, wwwForm, www.texture);
		
	}
	
	/// <summary>
	/// resp_share
	/// </summary>
	/// <param name="res">If set to <c>true</c> res.</param>
	private void resp_share(bool res)
	{
		
		// Only the report sent to the server depends on res; nothing here closes the window.
		if (res)
			StartCoroutine (send_ok_win ());
		else
			StartCoroutine (send_error_win ());
	}
	
	/// <summary>
	/// send_error_win
	/// </summary>
	private IEnumerator  send_error_win ( ){
		
		WWWForm form = new WWWForm();
		form.AddField("do", "firstfb_error_fb");
		form.AddField("DEVISE", statics.userOptions.DEVISE  );
		
		
		string us = statics.userOptions._url_server  + "php/" + statics.userOptions._url_server_vers_php + "/ini.php";
		WWW www = new WWW(us, form);
		
		yield return www; 
		
		if(!string.IsNullOrEmpty(www.error)) {
			Debug.Log("www.error " + www.error.ToString());
		}

	}
	
	/// <summary>
	/// send_ok_win
	/// </summary>
	private IEnumerator  send_ok_win ( ){
		WWWForm form = new WWWForm();
		form.AddField("do", "firstfb_ok_fb");
		form.AddField("DEVISE", statics.userOptions.DEVISE  );
		
		string us = statics.userOptions._url_server  + "php/" + statics.userOptions._url_server_vers_php + "/ini.php";
		WWW www = new WWW(us, form);
		
		yield return www; 
		
		if(!string.IsNullOrEmpty(www.error)) {
			Debug.Log("www.error " + www.error.ToString());
		}
		
	}



}
