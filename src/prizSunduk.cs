/*
 * Handles a prize chest window. priz credits the reward to statics at once, shows the matching
 * icons and a tinted amount, then tells coreGame through serverSunduk. The share button, shown
 * only when social networks are open, first asks apiScript via takeParentNew. On approval it
 * downloads a posting image, sends it with a localized message through shareIMGSOC, and posts an
 * ok or error event to the server. claim asks coreGame to remove the chest.
 */
using System.Collections;
using UnityEngine;

public class prizSunduk : MonoBehaviour {
	private int _typePriz;
	private int _sumPriz;
	public Transform btShare;
	// Use this for initialization
	void Start () {
		if(statics.userOptions.open_soc_network)
		{
			btShare.gameObject.SetActive(true);
		}else{
			btShare.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// typePriz 0 means flags and any other value means money; for example, priz(1, 50) adds 50
	/// through mony_plus and shows the money icons.
	/// </summary>
	public void priz(int typePriz,int sumPriz){
		_typePriz 	= typePriz;
		_sumPriz	= sumPriz;
		
		Color colorStroke;
		colorStroke		= new Color();
		
		if(_typePriz==0){
			GameObject.Find("/mainCore").GetComponent<statics>().flag_plus(_sumPriz);
		}else{
			GameObject.Find("/mainCore").GetComponent<statics>().mony_plus(_sumPriz);
		}
		
		
		if(typePriz==0){
			
			transform.gameObject.transform.Find("ArtMon").gameObject.SetActive(false);
			transform.gameObject.transform.Find("prizMon").gameObject.SetActive(false);
			
			transform.gameObject.transform.Find("prizFlag").gameObject.SetActive(true);
			transform.gameObject.transform.Find("ArFlag").gameObject.SetActive(true);



			// Flag and money prizes draw the amount text in two different fixed colors.
			colorStroke.r	= 1.0f;
			colorStroke.g	= 0.329f;
			colorStroke.b	= 0.329f;
			colorStroke.a	= 1.0f;
			
		}else{
			
			transform.gameObject.transform.Find("prizFlag").gameObject.SetActive(false);
			transform.gameObject.transform.Find("ArFlag").gameObject.SetActive(false);
			
			
			transform.gameObject.transform.Find("ArtMon").gameObject.SetActive(true);
			transform.gameObject.transform.Find("prizMon").gameObject.SetActive(true);
			
			colorStroke.r	= 0.925f;
			colorStroke.g	= 0.729f;
			colorStroke.b	= 0.047f;
			colorStroke.a	= 1.0f;
		}
		
		transform.gameObject.transform.Find("tx").GetComponent<tk2dTextMesh>().color	= colorStroke;
		transform.gameObject.transform.Find("tx").GetComponent<tk2dTextMesh>().text=sumPriz.ToString();
		
		GameObject.Find("/gameMC/coreGame").GetComponent<coreGame>().serverSunduk();
		
	}

	public void share () {
		GameObject.Find("/mainCore").GetComponent<apiScript>().takeParentNew(new apiScript.delegate_takeParent(topFR_response));
		// The button is hidden at once so the share can't start twice.
		btShare.gameObject.SetActive(false);
	}


	private void topFR_response (bool resp) {

		if(resp)
		{
			// The coroutine is started by its name as a string, so renaming StartbuttonShare
			// breaks this call without a compile error.
			StartCoroutine("StartbuttonShare");			
		}
	}

	IEnumerator StartbuttonShare () {

		// The image address is built from posting_url and the current language code; a download
		// error reports a failed share.
		WWW www=new WWW("http://images.example/hotcould/posting/"+statics.userOptions.posting_url+"_"+I2.Loc.LocalizationManager.CurrentLanguage+".jpg");
		yield return www;
		if(!string.IsNullOrEmpty(www.error))
		{
			resp_share(false);
			yield break;
		}

		// The downloaded texture is re-encoded as PNG for the form's "image" field.
		byte[] screenshot = www.texture.EncodeToPNG();
		
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddBinaryData("image", screenshot, "InteractiveConsole.png");
		
		// The {LEVEL} placeholder in the localized text is replaced with the player's current
		// level.
		string str_share = I2.Loc.LocalizationManager.GetTermTranslation("АПИ текст на кнопку уровень пройден",false).Replace("{LEVEL}",statics.userInfo.level.ToString());
		wwwForm.AddField("message", str_share);
		GameObject.Find("/mainCore").GetComponent<apiScript>().shareIMGSOC(new apiScript.delegate_shareIMG(resp_share),str_share, wwwForm,www.texture);		
	}

	/// <summary>
	/// Either result only sends a report to the server; no reward is granted here.
	/// </summary>
	private void resp_share(bool res){
		if(res)
		{
			StartCoroutine(send_ok_win());
		}else{
			StartCoroutine(send_error_win());
		}
	}

	IEnumerator send_error_win () {
		
		WWWForm form = new WWWForm();
		form.AddField("do","sunduk_error_fb");			
		form.AddField("DEVISE", statics.userOptions.DEVISE);			
		
		WWW www; 
		// The server path combines the base URL with the PHP version folder; errors are only
		// logged.
		www = new WWW(statics.userOptions._url_server+"php/"+statics.userOptions._url_server_vers_php+"/ini.php", form);
		yield return www;
		if(!string.IsNullOrEmpty(www.error))
		{
			Debug.Log("www.error "+www.error.ToString());
		}
		
	}

	IEnumerator send_ok_win () {
		
		WWWForm form = new WWWForm();
		form.AddField("do","sunduk_ok_fb");			
		form.AddField("DEVISE", statics.userOptions.DEVISE);			
		
		WWW www; 
		www = new WWW(statics.userOptions._url_server+"php/"+statics.userOptions._url_server_vers_php+"/ini.php", form);
		yield return www;
		if(!string.IsNullOrEmpty(www.error))
		{
			Debug.Log("www.error "+www.error.ToString());
		}
		
	}

	public void claim () {
		GameObject.Find("/gameMC/coreGame").GetComponent<coreGame>().removeSunduk();
	}
}
