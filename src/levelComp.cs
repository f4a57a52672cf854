/*
 * Buttons of the level-complete panel: next asks coreGame to restart with the next level; share
 * logs in through apiScript, downloads a picture and posts it with the level text.
 */
using System.Collections;
using UnityEngine;

public class levelComp : MonoBehaviour {

	/// <summary>
	/// Next button: coreGame asks the server for the next level.
	/// </summary>
	public void nextBt() {
		GameObject.Find ("/gameMC/coreGame").GetComponent<coreGame> ().restartLEVEL ();
	}

	/// <summary>
	/// Share button: shares the win as the chest's share does.
	/// </summary>
	public void share() {
		GameObject.Find ("/mainCore").GetComponent<apiScript> ().takeParentNew (topFR_response);
		// The button hides at once and stays hidden whatever the log-in answers.
		transform.Find ("ButtonShare").gameObject.SetActive (false);
	}

	private void topFR_response(bool resp) {
		if (resp)
			StartCoroutine ("StartbuttonShare");
	}

	private IEnumerator StartbuttonShare() {
		// The picture name joins posting_url and the current language; a download error ends the
		// share silently.
		WWW www = new WWW ("http://images.example/hotcould/posting/" + statics.userOptions.posting_url + "_" + I2.Loc.LocalizationManager.CurrentLanguage + ".jpg");
		yield return www;
		if (!string.IsNullOrEmpty (www.error))
			yield break;
		WWWForm wwwForm = new WWWForm ();
		// The picture goes in as PNG in the image field; the message field carries the text with
		// {LEVEL} set.
		wwwForm.AddBinaryData ("image", www.texture.EncodeToPNG (), "InteractiveConsole.png");
		string str_share = I2.Loc.LocalizationManager.GetTermTranslation ("АПИ текст на кнопку уровень пройден", false).Replace ("{LEVEL}", statics.userInfo.level.ToString ());
		wwwForm.AddField ("message", str_share);
		GameObject.Find ("/mainCore").GetComponent<apiScript> ().shareIMGSOC (resp_share, str_share, wwwForm, www.texture);
	}

	private void resp_share(bool res) {
	}
}
