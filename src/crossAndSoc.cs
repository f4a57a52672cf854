/*
 * Opens and closes popup windows: each is loaded by name from Resources, instantiated at a fixed
 * position and kept in its own field, and its destroy method removes it, clears the field and
 * unloads unused assets. Opening most windows sets isCklicBank to false, and closing them sets it
 * back to true. Purchase and failure handlers share the single miniWindBay slot and pick which
 * miniWind method fills it. The purchase handlers also start send_shop, which posts the details to
 * the server's ini.php. When that request fails, send_shop routes the form back into netFailed,
 * which reuses the same slot.
 */
using UnityEngine;
using System.Collections;

public class crossAndSoc : MonoBehaviour {
	
	/// <summary>
	/// Each window field holds the live instance of one popup, or null when it is closed; the open
	/// methods create a window only while its field is null, and the destroy methods reset it.
	/// </summary>
	private GameObject FirstFB;
	private GameObject notOneDeviseFB;
	private GameObject successOkFB;
	private GameObject bank;
	private GameObject _sendPins;
	private GameObject _askPins;
	private GameObject _mail;
	private GameObject mails;
	/// <summary>
	/// One slot is shared by the purchase-result, waiting and network-failure popups, so while any
	/// of them is open the others show nothing; the send_shop requests in the purchase handlers
	/// still go out.
	/// </summary>
	private GameObject miniWindBay;
	private GameObject reating;
	private GameObject option;
	private GameObject language;
	private GameObject _helpConnectFB;
	/// <summary>
	/// Read by destroy_askPinsWind and set back to true there, so a false value suppresses the bank
	/// window for one close only.
	/// </summary>
	public bool isBank = true;
	/// <summary>
	/// Set false when most popups open and true when they close; this class never reads it.
	/// </summary>
	public bool isCklicBank = true;

	// Use this for initialization
	void Start () {
	
	}
	


 
	/// <summary>
	/// отправляем ошибку сервер
	/// </summary>
	public void error_add(string ini, string summ, string Identifier, string price, string data ){
		// The ini argument is not used; the request always carries the action "error_add".
		StartCoroutine(send_shop ( "error_add", summ, Identifier, price, data ));

	}

	/// <summary>
	/// убираем рекламу
	/// </summary>
	public void remove_add(string ini, string summ, string Identifier, string price, string data ){
		// The popup is created and configured through miniWind.RemoveAdd only when miniWindBay is
		// free; the server request below is started in both cases, so each call posts once.
		if(miniWindBay == null)
		{ 
			isCklicBank = false;
			GameObject prefab = (GameObject)Resources.Load ("miniWindBay", typeof(GameObject));
			miniWindBay = Instantiate(prefab, new Vector3(0,0, -320), Quaternion.identity) as GameObject;
			miniWindBay.name = "miniWind";
			miniWindBay.GetComponent<miniWind> ().RemoveAdd ();			
		}

		StartCoroutine(send_shop ( ini, summ, Identifier, price, data ));

	}

	/// <summary>
	/// убираем зависиомость от иконок 
	/// </summary>
	public void max_pins_shop(string ini, string summ, string Identifier, string price, string data ){
		// Same flow as remove_add, with maxxPins configuring the popup.
		if(miniWindBay == null)
		{ 
			isCklicBank = false;
			GameObject prefab = (GameObject)Resources.Load ("miniWindBay", typeof(GameObject));
			miniWindBay = Instantiate(prefab, new Vector3(0,0, -320), Quaternion.identity) as GameObject;
			miniWindBay.name = "miniWind";
			miniWindBay.GetComponent<miniWind> ().maxxPins ();			
		}

		StartCoroutine(send_shop ( ini, summ, Identifier, price, data ));

	}


	/// <summary>
	/// след шаг 
	/// </summary>
	public void next_level(string ini, string summ, string Identifier, string price, string data ){

		// Shows no window; only the server request is made, with the given action.
		StartCoroutine(send_shop ( ini, summ, Identifier, price, data ));

	}

	/// <summary>
	/// Add the language.
	/// </summary>
	public void add_language(){
		if(language == null)
		{ 
			isCklicBank = false;  
			GameObject prefab = (GameObject)Resources.Load ("language", typeof(GameObject));
			// Placed at z -320 like the miniWindBay popups, while most other windows here use
			// -220.
			language = Instantiate(prefab, new Vector3(0,0, -320), Quaternion.identity) as GameObject;
			language.name = "language";
		}
	}

	/// <summary>
	/// Destroies the language.
	/// </summary>
	public void destroy_language(){
		if (language != null) {
			isCklicBank = true;
			Destroy (language);
			language = null;
			// Asks Unity to unload assets that nothing references any more, which can include
			// those of the destroyed window.
			Resources.UnloadUnusedAssets ();
		}
	}

	/// <summary>
	/// добавляем окно опции
	/// </summary>
	public void add_Option(){
		if(option == null)
		{ 
			isCklicBank = false;
			// statics.MapFalse on /mainCore is called before the window appears; destroy_Option
			// undoes it with MapTrue.
			GameObject.Find ("/mainCore").GetComponent<statics> ().MapFalse ();
			GameObject prefab = (GameObject)Resources.Load ("option", typeof(GameObject));
			option = Instantiate(prefab, new Vector3(0,0, -220), Quaternion.identity) as GameObject;
			option.name = "option";
		}
	}
	
	/// <summary>
	/// убирааем окно опции
	/// </summary>
	public void destroy_Option(){
		// MapTrue runs even when no option window is open; only the cleanup below depends on the
		// field.
		GameObject.Find ("/mainCore").GetComponent<statics> ().MapTrue ();
		if (option != null) {
			isCklicBank = true;
			Destroy (option);
			option = null;
			Resources.UnloadUnusedAssets ();
		}
	}

	/// <summary>
	/// добавляем окно задачи
	/// </summary>
	public void mailWind(){
		if(_mail == null)
		{ 
			isCklicBank = false;
			GameObject prefab = (GameObject)Resources.Load ("yourMessages", typeof(GameObject));
			_mail = Instantiate(prefab, new Vector3(0,0, -220), Quaternion.identity) as GameObject;
			_mail.name = "yourMessages";
		}
	}
	
	/// <summary>
	/// убирааем окно задачи
	/// </summary>
	public void destroy_mailWind(){
		if (_mail != null) {
			isCklicBank = true;
			Destroy (_mail);
			_mail = null;
			Resources.UnloadUnusedAssets ();
		}
	}

	/// <summary>
	/// Возьми у друга открыть
	/// </summary>
	public void askPinsWind(){
		if(_askPins == null)
		{ 
			isCklicBank = false;
			GameObject prefab = (GameObject)Resources.Load ("askPins", typeof(GameObject));
			_askPins = Instantiate(prefab, new Vector3(0,0, -220), Quaternion.identity) as GameObject;
			_askPins.name = "askPins";
		}
	}
	
	/// <summary>
	/// Проверка если вотим открыт и нажимаем на ссылку
	/// </summary>
	public void destroy_askPinsWind(){
		if (_askPins != null) {
			isCklicBank = true;
			Destroy (_askPins);
			_askPins = null;
			Resources.UnloadUnusedAssets ();
			// When isBank is true, closing askPins opens the bank through bankPoints; isBank is
			// then reset to true, so skipping the bank needs isBank set to false before each
			// close.
			if(isBank)
				bankPoints();
			isBank = true;
		}
	}

	/// <summary>
	/// add_fb_help
	/// </summary>
	public void add_fb_help(){
		if(_helpConnectFB == null)
		{ 
			isCklicBank = false;
			GameObject prefab = (GameObject)Resources.Load ("helpConnectFB", typeof(GameObject));
			_helpConnectFB = Instantiate(prefab, new Vector3(0,0, -220), Quaternion.identity) as GameObject;
			_helpConnectFB.name = "helpConnectFB";
		}
	}
	
	/// <summary>
	/// destroy_add_fb_help
	/// </summary>
	public void destroy_add_fb_help(){
		if (_helpConnectFB != null) {
			isCklicBank = true;
			Destroy (_helpConnectFB);
			_helpConnectFB = null;
			Resources.UnloadUnusedAssets ();
			// The login buttons follow the log-in state.
			GameObject.Find ("/mainCore").GetComponent<apiScript>().isHasResponseSocNEW(GameObject.Find ("/mainCore").GetComponent<statics>().visible_button_loggin);
		}
	}


	/// <summary>
	/// Отправить привет друзям
	/// </summary>
	public void sendPinsWind(){
		if(_sendPins == null)
		{ 
			isCklicBank = false;
			GameObject prefab = (GameObject)Resources.Load ("sendPins", typeof(GameObject));
			_sendPins = Instantiate(prefab, new Vector3(0,0, -220), Quaternion.identity) as GameObject;
			_sendPins.name = "sendPins";
		}
	}
	
	/// <summary>
	/// Проверка если вотим открыт и нажимаем на ссылку
	/// </summary>
	public void destroy_sendPinsWind(){
		if (_sendPins != null) {
			isCklicBank = true;
			Destroy (_sendPins);
			_sendPins = null;
			Resources.UnloadUnusedAssets ();
		}
	}

	/// <summary>
	/// reat
	/// </summary>
	public void reat(){
		if(reating == null)
		{ 
			isCklicBank = false;
			GameObject prefab = (GameObject)Resources.Load ("reating", typeof(GameObject));
			reating = Instantiate(prefab, new Vector3(0,0, -220), Quaternion.identity) as GameObject;
			reating.name = "reating";
		}
	}
	
	/// <summary>
	/// destroy_reat
	/// </summary>
	public void destroy_reat(){
		if (reating != null) {
			isCklicBank = true;
			Destroy (reating);
			reating = null;
			Resources.UnloadUnusedAssets ();
		}
	}

 




	/// <summary>
	/// bankCoinsSuccees
	/// </summary>
	public void bankCoinsSuccees(string ini, string summ, string Identifier, string price, string data){
		// coinsAdd, helpAdd and pinsAdd in the three success handlers select the popup's content;
		// otherwise these handlers follow remove_add.
		if(miniWindBay == null)
		{ 
			isCklicBank = false;
			GameObject prefab = (GameObject)Resources.Load ("miniWindBay", typeof(GameObject));
			miniWindBay = Instantiate(prefab, new Vector3(0,0, -320), Quaternion.identity) as GameObject;
			miniWindBay.name = "miniWind";
			miniWindBay.GetComponent<miniWind> ().coinsAdd ();			
		}
		
		StartCoroutine(send_shop ( ini, summ, Identifier, price, data ));
		
	}

	/// <summary>
	/// bankHelpSuccees
	/// </summary>
	public void bankHelpSuccees(string ini, string summ, string Identifier, string price, string data){
		if(miniWindBay == null)
		{ 
			isCklicBank = false;
			GameObject prefab = (GameObject)Resources.Load ("miniWindBay", typeof(GameObject));
			miniWindBay = Instantiate(prefab, new Vector3(0,0, -320), Quaternion.identity) as GameObject;
			miniWindBay.name = "miniWind";
			miniWindBay.GetComponent<miniWind> ().helpAdd ();			
		}
		
		StartCoroutine(send_shop ( ini, summ, Identifier, price, data ));
		
	}

	/// <summary>
	/// bankPinsSuccees
	/// </summary>
	public void bankPinsSuccees(string ini, string summ, string Identifier, string price, string data){
		if(miniWindBay == null)
		{ 
			isCklicBank = false;
			GameObject prefab = (GameObject)Resources.Load ("miniWindBay", typeof(GameObject));
			miniWindBay = Instantiate(prefab, new Vector3(0,0, -320), Quaternion.identity) as GameObject;
			miniWindBay.name = "miniWind";
			miniWindBay.GetComponent<miniWind> ().pinsAdd ();			
		}
		
		StartCoroutine(send_shop ( ini, summ, Identifier, price, data ));
		
	}

	/// <summary>
	/// bankCoinsFailed
	/// </summary>
	public void bankCoinsFailed(){
		// Failure handlers only show the popup and send nothing to the server; if miniWindBay is
		// already open, the call does nothing.
		if(miniWindBay == null)
		{ 
			isCklicBank = false;
			GameObject prefab = (GameObject)Resources.Load ("miniWindBay", typeof(GameObject));
			miniWindBay = Instantiate(prefab, new Vector3(0,0, -320), Quaternion.identity) as GameObject;
			miniWindBay.name = "miniWind";
			miniWindBay.GetComponent<miniWind> ().coinsFailed ();			
		}
		
	}

	/// <summary>
	/// bankPinsFailed
	/// </summary>
	public void bankPinsFailed(){
		if(miniWindBay == null)
		{ 
			isCklicBank = false;
			GameObject prefab = (GameObject)Resources.Load ("miniWindBay", typeof(GameObject));
			miniWindBay = Instantiate(prefab, new Vector3(0,0, -320), Quaternion.identity) as GameObject;
			miniWindBay.name = "miniWind";
			miniWindBay.GetComponent<miniWind> ().pinsFailed ();			
		}
		
	}

	/// <summary>
	/// bankmaxxPinsFailed
	/// </summary>
	public void bankmaxxPinsFailed(){
		if(miniWindBay == null)
		{ 
			isCklicBank = false;
			GameObject prefab = (GameObject)Resources.Load ("miniWindBay", typeof(GameObject));
			miniWindBay = Instantiate(prefab, new Vector3(0,0, -320), Quaternion.identity) as GameObject;
			miniWindBay.name = "miniWind";
			miniWindBay.GetComponent<miniWind> ().maxxPinsFailed ();			
		}
		
	}

	/// <summary>
	/// bankRemoveAddFailed
	/// </summary>
	public void bankRemoveAddFailed(){
		if(miniWindBay == null)
		{ 
			isCklicBank = false;
			GameObject prefab = (GameObject)Resources.Load ("miniWindBay", typeof(GameObject));
			miniWindBay = Instantiate(prefab, new Vector3(0,0, -320), Quaternion.identity) as GameObject;
			miniWindBay.name = "miniWind";
			miniWindBay.GetComponent<miniWind> ().RemoveAddFailed ();			
		}
		
	}

	public void bankWaiting(){

		if (miniWindBay == null) { 
			isCklicBank = false;
			GameObject prefab = (GameObject)Resources.Load ("miniWindBay", typeof(GameObject));
			// The waiting popup sits at z -420, unlike -320 for the other miniWindBay popups. It
			// occupies the shared slot, so a result or failure popup requested while it is open is
			// not shown.
			miniWindBay = Instantiate (prefab, new Vector3 (0, 0, -420), Quaternion.identity) as GameObject;
			miniWindBay.name = "miniWind";
			miniWindBay.GetComponent<miniWind> ().waiting ();			
		}
	}

	/// <summary>
	/// add NetFailed
	/// </summary>
	public void netFailed(WWWForm _form,string _url, bool resp, delegate_netFailed f = null){
		// The form, URL, resp flag and optional callback are passed to miniWind.netFailed; when
		// the slot is taken, they are dropped.
		if(miniWindBay == null)
		{ 
			isCklicBank = false;
			GameObject prefab = (GameObject)Resources.Load ("miniWindBay", typeof(GameObject));
			miniWindBay = Instantiate(prefab, new Vector3(0,0, -320), Quaternion.identity) as GameObject;
			miniWindBay.name = "miniWind";
			miniWindBay.GetComponent<miniWind> ().netFailed (_form, _url,resp, f);			
		}
	}


	/// <summary>
	/// Same as netFailed but calls miniWind.netFailed_ini, and the callback has no default.
	/// </summary>
	public void netFailed_ini(WWWForm _form,string _url, bool resp, delegate_netFailed f){
		if(miniWindBay == null)
		{ 
			isCklicBank = false;
			GameObject prefab = (GameObject)Resources.Load ("miniWindBay", typeof(GameObject));
			miniWindBay = Instantiate(prefab, new Vector3(0,0, -320), Quaternion.identity) as GameObject;
			miniWindBay.name = "miniWind";
			miniWindBay.GetComponent<miniWind> ().netFailed_ini (_form, _url,resp, f);			
		}
	}



	/// <summary>
	/// destroy miniWindBay
	/// </summary>
	public void destroy_miniWindBay(){
		if (miniWindBay != null) {
			// Restores isCklicBank for all popups sharing this slot.
			isCklicBank = true;
			Destroy(miniWindBay);
			miniWindBay = null;
			Resources.UnloadUnusedAssets ();
		}
	}












	/// <summary>
	/// send_shop
	/// </summary>

	IEnumerator  send_shop ( string ini, string summ, string Identifier, string price, string data ){

		// Posts a purchase or action report as form fields: action, user id, summ, price,
		// identifier, data and platform.
		WWWForm form = new WWWForm();
		form.AddField("do", ini);
		form.AddField("uid", statics.userInfo.id );
		form.AddField("summ", summ );
		form.AddField("prise", price );
		form.AddField("identifier", Identifier  );
		form.AddField("data", data  );
		form.AddField("platform", statics.userOptions.DEVISE );
		
		
		// The URL is the server base, then "php/", the PHP version segment and "/ini.php"; base B
		// and version V give B + "php/" + V + "/ini.php".
		string us = statics.userOptions._url_server + "php/" + statics.userOptions._url_server_vers_php + "/ini.php";
		WWW www = new WWW(us, form);
		
		// Suspends until the request finishes; a successful response is not read.
		yield return www; 

		if(!string.IsNullOrEmpty(www.error)) {
			// On error, the same form and URL go to netFailed with resp false and no callback. The
			// component is the one found at /CrossAndSoc, not reached through this instance.
			GameObject.Find ("/CrossAndSoc").GetComponent<crossAndSoc> ().netFailed(form, us, false, null);
		}
	}


	/// <summary>
	/// bankPoints
	/// </summary>
	public void bankPoints(){
		
		// Opens the bank at z -150 with starSelect(true); bankCoins differs only by passing false.
		// Neither method changes isCklicBank.
		if(bank == null)
		{ 
			GameObject prefab = (GameObject)Resources.Load ("bank", typeof(GameObject));
			bank = Instantiate(prefab, new Vector3(0,0, -150), Quaternion.identity) as GameObject;
			bank.name = "bank";
			bank.GetComponent<bankCL>().starSelect(true);			
		}
	}

	/// <summary>
	/// bankCoins
	/// </summary>
	public void bankCoins(){
		
		if(bank == null)
		{ 
			GameObject prefab = (GameObject)Resources.Load ("bank", typeof(GameObject));
			bank = Instantiate(prefab, new Vector3(0,0, -150), Quaternion.identity) as GameObject;
			bank.name = "bank";
			bank.GetComponent<bankCL>().starSelect(false);			
		}
	}

	/// <summary>
	/// destroy bank
	/// </summary>
	public void destroy_bank(){
		// Also leaves isCklicBank unchanged.
		if (bank != null) {
			Destroy(bank);
			bank = null;
			Resources.UnloadUnusedAssets ();
		}
	}


	/// <summary>
	/// f_successOkFB
	/// </summary>
	public void f_successOkFB(){
		// Opened and closed without touching isCklicBank, as are FirstFB and notOneDeviseFB.
		if(successOkFB == null)
		{ 
			GameObject prefab = (GameObject)Resources.Load ("successOkFB", typeof(GameObject));
			successOkFB = Instantiate(prefab, new Vector3(0,0, -320), Quaternion.identity) as GameObject;
			successOkFB.name = "successOkFB";
		}
	}
	
	/// <summary>
	/// destroy successOkFB
	/// </summary>
	public void destroy_successOkFB(){
		if (successOkFB != null) {
			Destroy(successOkFB);
			successOkFB = null;
			Resources.UnloadUnusedAssets ();
		}
	}

	/// <summary>
	/// calbeak is the callback that destroy_notOneDeviseFB runs; delegate_netFailed is the optional
	/// callback passed on to miniWind's failure handlers.
	/// </summary>
	public delegate void calbeak();
	public delegate void delegate_netFailed(string str);

	/// <summary>
	/// fbFirst
	/// </summary>
	public void fbFirst(){
		if(FirstFB == null)
		{ 
			// Loaded under the Resources name "FirsrFB"; the instance is renamed "FirstFB".
			GameObject prefab = (GameObject)Resources.Load ("FirsrFB", typeof(GameObject));
			FirstFB = Instantiate(prefab, new Vector3(0,0, -320), Quaternion.identity) as GameObject;
			FirstFB.name = "FirstFB";

		}

	}

	/// <summary>
	/// destroy_fbFirst
	/// </summary>
	public void destroy_fbFirst(){
		if (FirstFB != null) {
			Destroy(FirstFB);
			FirstFB = null;
			Resources.UnloadUnusedAssets ();
		}
	}


	/// <summary>
	/// fbnotOneDevise
	/// </summary>
	public void fbnotOneDevise(){
		if(notOneDeviseFB == null)
		{ 
			GameObject prefab = (GameObject)Resources.Load ("notOneDeviseFB", typeof(GameObject));
			notOneDeviseFB = Instantiate(prefab, new Vector3(0,0, -320), Quaternion.identity) as GameObject;
			notOneDeviseFB.name = "notOneDeviseFB";
			
		}
		
	}
	
	/// <summary>
	/// destroy_notOneDeviseFB
	/// </summary>
	public void destroy_notOneDeviseFB(calbeak _calbeak){
		if (notOneDeviseFB != null) {
			// The callback runs only when the window is open and before it is destroyed, so it can
			// still reach the window; it must not be null then.
			_calbeak();
			Destroy(notOneDeviseFB);
			notOneDeviseFB = null;
			Resources.UnloadUnusedAssets ();
		}
	}


}
