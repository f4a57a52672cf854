/*
 * Keeps the game's session state in static fields of two nested structs, and drives start-up, the
 * flag refill timer and server sync from one MonoBehaviour. Start-up runs in a fixed order: Awake
 * resets the statics, login_start calls apiScript, the callback posts an "ini" form, and n_f
 * parses the JSON reply into the statics and builds the StartLocation screen with its buttons
 * hidden. n_f then asks apiScript for billing, whose callback downloads level data in
 * DownloadAndCache; that step reveals the buttons, creates the hidden game object, and sets
 * isStart and start_g. After that, timer_flag runs once a second to refill userInfo.flag, and
 * coroutines post "exit", "reload", "timer", "timerUP" and "helpcount" actions to the same ini.php
 * endpoint. The window methods switch between StartLocation and the game object, and
 * isOtherWindows acts as a lock that blocks switching while a bonus or help window is open.
 */
using System;
using UnityEngine;
using UnityEngine.CrashLog;
using System.Collections;
using System.Collections.Generic;

using I2.Loc;

public class statics : MonoBehaviour {
		
		/// <summary>
		/// Every member is static, so the struct is never instantiated; it works as a shared
		/// settings namespace that any script can read through statics.userOptions.
		/// </summary>
		public struct userOptions {
		public static bool TESTING;
			
			/// <summary>
			/// Replaced in DownloadAndCache with the parsed level file; Awake sets it to an empty
			/// JSONObject so readers never see null before that.
			/// </summary>
			public static JSONObject dataLevel;
			
			/// <summary>
			/// Gates every "exit" and "reload" post in this class; Awake sets it true and nothing
			/// here sets it false.
			/// </summary>
			public static bool isExit;
			public static bool open_soc_network = true;
			
			
			/// <summary>
			/// Each server call builds its address as _url_server + "php/" + _url_server_vers_php +
			/// "/ini.php", so changing this value moves every ini request to another version
			/// folder.
			/// </summary>
			public static string _url_server_vers_php = "v1";
			public  static string _url_server = "https://api.example/hotcould/android/";
			 
		/// <summary>
		/// Picks the platform branches: "ANDROID" enables Escape-to-quit in Update, and "WEB" sends
		/// soc instead of DEVISE, can force the Russian locale, turns ads off and adds the frBar
		/// object.
		/// </summary>
		public  static string DEVISE = "ANDROID";
		
		public static string soc = "FB";

			public static string posting_url = "";
			/// <summary>
			/// Starts at 1, Awake sets 10, and n_f overwrites it from the server's final_level;
			/// nn_f leaves it unchanged.
			/// </summary>
			public static int finishlevel = 1;
	}

	/// <summary>
	/// Per-player state, all static; Awake sets the defaults and the ini reply overwrites most of
	/// them.
	/// </summary>
	public struct userInfo {
		/// <summary>
		/// Current flag count, compared against maxFlag throughout; timer_flag clamps its +5 refill
		/// to maxFlag, but flag_plus adds without clamping.
		/// </summary>
		public static int flag;
		public static int money;
		public static int level;
		public static int sound;
		public static bool music;
		public static string fulName;
		public static string first_name;
		/// <summary>
		/// Set to SystemInfo.deviceUniqueIdentifier in login_start and sent as "uid" in every
		/// request to the server.
		/// </summary>
		public static string id;
		/// <summary>
		/// Empty unless set elsewhere; when it is non-empty, the crash reporter uses it as the user
		/// id instead of id.
		/// </summary>
		public static string idParent;
		public static int maxFlag;
		public static string picture;
		public static string locale;
		
		public static string localeSOC;
		public static string localeACTIV;
		
		/// <summary>
		/// Sent unchanged as "fr_str" in the ini request.
		/// </summary>
		public static string fr_str_uid;
		public static JSONObject freandsArr;
		
		
		/// <summary>
		/// Both strings come from the ini reply; send_exit sends the current positions back under
		/// the same keys as "x,y;" lists.
		/// </summary>
		public static string mapflag;
		public static string kubmap;	
		
		/// <summary>
		/// Defaults to 1 and is replaced from the server; the two help-window handlers for Kubik
		/// and Sprosit each add one.
		/// </summary>
		public static int helpCount;
		
		public static bool user_friends;
		public static bool user_about_me;
		public static bool publish_actions;
		public static bool add_ads;
		
		/// <summary>
		/// All three start as empty 0x0 arrays in Awake, so reading .Length is safe before anything
		/// fills them.
		/// </summary>
		public static string[,] no_app_friends;
		public static string[,] app_friends;
		public static string[,] all_friends;
		
		/// <summary>
		/// Its Count is what the ButtonMAIL/moyak badge displays, in n_f and again in null_fun
		/// after login.
		/// </summary>
		public static JSONObject messageArr;
		public static bool action_send_pins;
		public static int multiplicity;
		public static int multiplicity_ads;
		
		
		/// <summary>
		/// Copied into coreGame's _typeSunduk and _sumPriz when DownloadAndCache creates the game
		/// object.
		/// </summary>
		public static int sunduk_type;
		public static int sunduk_sumsunduk;

	}

	public string[] money_price = new string[9];

	private string vers = "1.0-";
	
	
	private string url_levels;
	/// <summary>
	/// The seven names are exactly the localeACTIV values that the locale chains in n_f and nn_f
	/// assign.
	/// </summary>
	public static string[] LocalizationArr = new string[] {"English",
			"Français",
			"Español",
			"Deutsch",
			"Italiano",
			"Русский",
			"Português"};

	private int cashversion = 0;
	/// <summary>
	/// Found once in Awake; its netFailed methods receive the failed form and address so the
	/// request can be retried.
	/// </summary>
	public static crossAndSoc _crossAndSoc;
	
	private GameObject _localizMc;
	private GameObject _llevelMap;

	private GameObject _frBar;
	
	private GameObject _game;
	/// <summary>
	/// Created by n_f or nn_f; flag_plus, timer_flag, reload and the window methods dereference it,
	/// so they assume the ini reply has already been parsed.
	/// </summary>
	public GameObject _StartLocation_;
	private GameObject DayBonus;
	private GameObject helpWind;
	/// <summary>
	/// Acts as a modal lock: true while the day bonus or a help window is open, and
	/// blochim_start_location refuses map and game switches while it is set.
	/// </summary>
	private bool isOtherWindows;




	/// <summary>
	/// Seconds left until timer_flag adds 5 flags; the server supplies it as upTimeInt, and it is
	/// reset to 600 after each refill or after dropping below maxFlag.
	/// </summary>
	public int timeForUpFlag;
	
	/// <summary>
	/// Becomes true only after the level data loads, so the parameterless quit and pause handlers
	/// do not try to send state before _game exists.
	/// </summary>
	private bool isStart = false;
	/// <summary>
	/// Both are read from the ini reply; the bonus window is shown later in DownloadAndCache, and
	/// removeDayBonus uses dataBonus to pick the reward.
	/// </summary>
	private bool dayBonus = false;
	private int dataBonus;
	/// <summary>
	/// Set at the end of DownloadAndCache; until then OnApplicationPause(bool) ignores pause and
	/// resume.
	/// </summary>
	private bool start_g = false;
	
	
	public string TekLocalization = "";

void Update() {
    // Input.GetKey stays true while the key is held, so on Android the back button quits on the
    // first frame it is down.
    if(userOptions.DEVISE.Equals("ANDROID")){
		if (Input.GetKey(KeyCode.Escape)) {
			Application.Quit();
		}
	}
}

/// <summary>
/// When the app is paused, the current state is posted with "exit"; when it resumes, "reload" pulls
/// money, flag and the timer back from the server, because they may have changed while the app was
/// in the background.
/// </summary>
void OnApplicationPause(bool pauseStatus) { 
	if(start_g) {
		if(pauseStatus){
			// we are paused so do what we have to do when paused
			if(userOptions.isExit) {
			   StartCoroutine (send_exit ());
			}
		}else{
			// we are running so what we need to do when running
			if(userOptions.isExit) {
				StartCoroutine (send_reload ());
			}
		}
	}
}

/// <summary>
/// Public entry so other components can trigger the same server refresh.
/// </summary>
public void rsend_reload(){
	StartCoroutine (send_reload ());
}



void OnDisable(){
	
	}

/// <summary>
/// Static fields keep their values for the life of the process, so every field is reset here before
/// login; otherwise values from an earlier session would leak into the new one.
/// </summary>
void Awake(){
	
userInfo.flag = 0;	
userInfo.money = 0;
userInfo.sunduk_type = 0;
userInfo.sunduk_sumsunduk = 0;

	userOptions.finishlevel  = 10;	
	
	userInfo.level = 1;	
	userInfo.sound = 1;	
	userInfo.music = false;	
	userInfo.fulName = "";	
	userInfo.first_name = "";	
	userInfo.id = "";	
	userInfo.idParent = "";	
	userInfo.maxFlag = 50;	
	userInfo.picture = "";	
	// Holds the SystemLanguage enum name, such as "English"; it is sent to the server as locale
	// and later replaced by the server's systemLanguage.
	userInfo.locale = Application.systemLanguage.ToString();	
	userInfo.localeACTIV = "";	
	userInfo.fr_str_uid = "";	
	userInfo.freandsArr = new JSONObject ();
	userInfo.messageArr = new JSONObject ();	
	userOptions.dataLevel = new JSONObject ();
	userInfo.mapflag = "";	
	userInfo.kubmap = "";	
	userInfo.helpCount = 1;
	
	userInfo.user_friends = false;
	userInfo.user_about_me = false;
	userInfo.publish_actions = false;
	
	userInfo.add_ads = true;
	
	 userInfo.no_app_friends = new string[0,0];
	 userInfo.app_friends = new string[0,0];
	 userInfo.all_friends = new string[0,0];
	
	// Fallback values that the ini reply overwrites.
	userInfo.multiplicity_ads = 5;
	userInfo.multiplicity = 5;
	
	userInfo.action_send_pins = false;

	
	
	userOptions.posting_url = "";
	
	userOptions.isExit = true;
	
	

	
		// The leading slash limits the search to root-level objects, so CrossAndSoc must sit at
		// the scene root or this line throws.
		_crossAndSoc = GameObject.Find("/CrossAndSoc").GetComponent<crossAndSoc>();

        login_start();
	}



/// <summary>
/// Fixes the frame rate, takes the device id as the player id, enables the mobile camera, and
/// starts the apiScript login whose result lands in startLocation_api_soc.
/// </summary>
void login_start(){

		Application.targetFrameRate = 30;
		userInfo.id = SystemInfo.deviceUniqueIdentifier;

		GameObject.Find("camera_resp").GetComponent<tk2dCamera>().forceResolutionInEditor = false;
		
		// GameObject.Find returns only active objects, so both cameras must be active in the scene
		// when this runs; the web camera is switched off right after it is found.
		GameObject.Find("/tk2dCameraMOBILE").GetComponent<tk2dCamera>().gameObject.SetActive(true);
		GameObject.Find("/tk2dCameraWEB").GetComponent<tk2dCamera>().gameObject.SetActive(false);
		GameObject.Find("/tk2dCameraMOBILE").GetComponent<tk2dCamera>().forceResolutionInEditor = false;
		
		// Must run after userInfo.id is set, because the callback chain posts that id as uid.
		GetComponent<apiScript>().StartGameNEW(startLocation_api_soc);
	
	}


/// <summary>
/// On success the ini request is sent; on failure the same start call is made again right away,
/// with no count or delay in this method.
/// </summary>
private void startLocation_api_soc(bool resp){
if(resp){
	StartCoroutine(send_json_startLocation_api_soc());
}else{
	GetComponent<apiScript>().StartGameNEW(startLocation_api_soc);
}

}

public void function_eldenex(){

}	


/// <summary>
/// Sends an ini request built from fixed test values, and routes the reply, including a reply that
/// arrives after a retry, to nn_f.
/// </summary>
IEnumerator send_json_startLocation_api_socOKTEST() {

		
		WWWForm form = new WWWForm();
		form.AddField("do", "ini");
		form.AddField("uid","100000000001");
		form.AddField("locale","Пенза");
		
		
		
		form.AddField("deviceModel","Safari 8.0.8");
		form.AddField("deviceType","Desktop");
		
		form.AddField("data2", "2015-10-08");
		form.AddField("data", "2015-10-09");
		
		form.AddField("fr_str","100000000001,100000000002");
		
		
		
		
		form.AddField("name","Студия Пример");
		form.AddField("first_name","Тест");
		form.AddField("picture","https://avatars.example/test.png");
		
		// Web builds report the social network code, while device builds report the platform name
		// in the same "soc" field.
		if(userOptions.DEVISE.Equals("WEB")) {
			form.AddField("soc",userOptions.soc);
		}else{
			form.AddField("soc",userOptions.DEVISE);
		}
		
		
		
		
		
		
		// Upload to a cgi script
		WWW www = new WWW (statics.userOptions._url_server+"php/"+statics.userOptions._url_server_vers_php+"/ini.php", form);
		
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{ 
			_crossAndSoc.netFailed(form,statics.userOptions._url_server+"php/"+statics.userOptions._url_server_vers_php+"/ini.php",true,nn_f);
		
			Debug.Log ("www.error "+www.error.ToString() );
		}else{
			nn_f(www.text);
		}

}

/// <summary>
/// Parses an ini reply much like n_f does, with these differences: it starts the flag timer itself,
/// skips final_level and posting_level and zagl_up, and on WEB applies the locale override, turns
/// ads off and adds frBar.
/// </summary>
public void nn_f(string www) {
		
		
		JSONObject j = new JSONObject(www);
		
		
		// Only the value 1 turns ads off; any other number leaves add_ads at its Awake default of
		// true.
		if(int.Parse(j["response"]["information"]["removeADS"].ToString()) == 1){
			userInfo.add_ads = false;
		}
		
		
		userInfo.mapflag = j["response"]["information"]["flagmap"].str;
		userInfo.kubmap = j["response"]["information"]["kubmap"].str;
		
		userInfo.freandsArr = j["response"]["friends"];
		
		
		// Every numeric and boolean field is required; int.Parse and bool.Parse throw on text that
		// is not a number or true/false, which stops the rest of the setup, including the
		// StartLocation screen.
		userInfo.flag =  int.Parse(j["response"]["information"]["flag"].ToString());	
		userInfo.money =  int.Parse(j["response"]["information"]["mony"].ToString());	
		userInfo.level =  int.Parse(j["response"]["information"]["level"].ToString());	
		
		
		userInfo.maxFlag =  int.Parse(j["response"]["information"]["maxFlag"].ToString());	
		
		
		userInfo.locale =  j["response"]["information"]["systemLanguage"].str;	
		
		userInfo.sound =  int.Parse(j["response"]["information"]["sound"].ToString());
		
		
		
		userInfo.sunduk_type = int.Parse(j["response"]["sunduk"]["type"].ToString());	
		userInfo.sunduk_sumsunduk = int.Parse(j["response"]["sunduk"]["sumsunduk"].ToString());	
		
		
		
		userOptions.open_soc_network = bool.Parse(j["response"]["information"]["open_soc"].ToString());
		
			// Sound 1 gives full volume; any other value mutes all audio through the global
			// AudioListener.
			if(userInfo.sound == 1){
				AudioListener.volume = 1;
			}else{
				AudioListener.volume = 0;
			}
		
		userInfo.multiplicity_ads = int.Parse(j["response"]["information"]["multiplicity_ads"].ToString());
		userInfo.multiplicity = int.Parse(j["response"]["information"]["multiplicity"].ToString());
		userInfo.action_send_pins = bool.Parse(j["response"]["information"]["action_send_pins"].ToString());
		userInfo.helpCount = int.Parse(j["response"]["information"]["helpCount"].ToString());
		
		
		
		// The screen is created with its buttons hidden; DownloadAndCache shows them only after
		// the level data has arrived.
		_StartLocation_ = Instantiate (Resources.Load ("StartLocation", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		_StartLocation_.name = "StartLocation";
		
		_StartLocation_.transform.Find("ButtonOK").gameObject.SetActive(false);
		_StartLocation_.transform.Find("ButtonFB").gameObject.SetActive(false);
		_StartLocation_.transform.Find("ButtonHELP").gameObject.SetActive(false);
		_StartLocation_.transform.Find("ButtonREAT").gameObject.SetActive(false);
		_StartLocation_.transform.Find("ButtonMAIL").gameObject.SetActive(false);
		_StartLocation_.transform.Find("ButtonSHARE").gameObject.SetActive(false);
		
		_StartLocation_.transform.Find("timertx").gameObject.GetComponent<tk2dTextMesh>().text = "";
		
		_StartLocation_.transform.Find("ButtonMENU").gameObject.SetActive(false);
		
		dayBonus = bool.Parse(j["response"]["dayBonus"]["isDayBonus"].ToString());
		dataBonus = int.Parse(j["response"]["dayBonus"]["dayBonus"].ToString());
		
		// With the flag already at or above maxFlag there is nothing to count down, so no timer is
		// started.
		if(userInfo.flag>=userInfo.maxFlag){
		
		}else {
		 timeForUpFlag = int.Parse(j["response"]["information"]["upTimeInt"].ToString());
		 // timer_flag first runs after 1 second and then every second.
		 InvokeRepeating("timer_flag",1,1);
		}
		
		// When the messages_pins node tests true, the mail badge shows its element count;
		// otherwise the badge is hidden.
		if(j["response"]["messages_pins"]){
			userInfo.messageArr = j["response"]["messages_pins"];
			_StartLocation_.transform.Find("ButtonMAIL/moyak").gameObject.SetActive(true);
			
			_StartLocation_.transform.Find("ButtonMAIL/moyak/tx").gameObject.GetComponent<tk2dTextMesh>().text =  j["response"]["messages_pins"].Count.ToString();
			
			
		}else{
			_StartLocation_.transform.Find("ButtonMAIL/moyak").gameObject.SetActive(false);
		}
		
		if(userOptions.DEVISE.Equals("WEB")) {
			
			// For the OK and VK networks on web, the locale is forced to "Russia", which the chain
			// below maps to Русский.
			if(userOptions.soc.Equals("OK")||userOptions.soc.Equals("VK")) {
			   userInfo.locale = "Russia";	
             }
		
		}
		
		// Maps locale to one of the seven display names, accepting SystemLanguage names, native
		// names and underscore codes; for example "fr_CA" gives localeACTIV "Français" and the I2
		// language "French". Anything unmatched falls back to English, and HasLanguage keeps a
		// language that is missing from I2 from being selected.
		if(userInfo.locale.Equals("English")||
			userInfo.locale.Equals("English")||
			userInfo.locale.Equals("English")||
			statics.userInfo.locale.Equals("en_GB")||
			statics.userInfo.locale.Equals("en_IN")||
			statics.userInfo.locale.Equals("en_PI")||
			statics.userInfo.locale.Equals("en_UD")||
			statics.userInfo.locale.Equals("en_US")){
				userInfo.localeACTIV = "English";	
				if(I2.Loc.LocalizationManager.HasLanguage("English")){
					I2.Loc.LocalizationManager.CurrentLanguage = "English";
				}
		}else if(userInfo.locale.Equals("French")||
			userInfo.locale.Equals("Français")||
			userInfo.locale.Equals("French")||
			statics.userInfo.locale.Equals("fr_FR")||
			statics.userInfo.locale.Equals("fr_CA")){
				userInfo.localeACTIV = "Français";	
				if(I2.Loc.LocalizationManager.HasLanguage("French")){
					I2.Loc.LocalizationManager.CurrentLanguage = "French";
				}
		}else if(userInfo.locale.Equals("German")||
			userInfo.locale.Equals("Deutsch")||
			userInfo.locale.Equals("German")||
			statics.userInfo.locale.Equals("de_DE")){
				userInfo.localeACTIV = "Deutsch";
				if(I2.Loc.LocalizationManager.HasLanguage("German")){
					I2.Loc.LocalizationManager.CurrentLanguage = "German";
				}
		}else if(userInfo.locale.Equals("Spanish")||
			userInfo.locale.Equals("Español")||
			userInfo.locale.Equals("Spanish")||
			userInfo.locale.Equals("es_LA")||
			userInfo.locale.Equals("es_ES")||
			userInfo.locale.Equals("es_MX")||
			userInfo.locale.Equals("es_CL")||
			userInfo.locale.Equals("es_CO")||
			statics.userInfo.locale.Equals("es_VE")){
				userInfo.localeACTIV = "Español";
				if(I2.Loc.LocalizationManager.HasLanguage("Spanish")){
					I2.Loc.LocalizationManager.CurrentLanguage = "Spanish";
				}
		}else if(userInfo.locale.Equals("Italian")||
			userInfo.locale.Equals("Italiano")||
			userInfo.locale.Equals("Italian")||
			userInfo.locale.Equals("it_IT")){
				userInfo.localeACTIV = "Italiano";
				if(I2.Loc.LocalizationManager.HasLanguage("Italian")){
					I2.Loc.LocalizationManager.CurrentLanguage = "Italian";
				}
		}else if(userInfo.locale.Equals("Russia")||
			userInfo.locale.Equals("Русский")||
			userInfo.locale.Equals("Russian")||
			userInfo.locale.Equals("ru_RU")){
				userInfo.localeACTIV = "Русский";
				
				// The I2 language used for Russian text is named "Russia", not "Russian".
				if(I2.Loc.LocalizationManager.HasLanguage("Russia")){
					I2.Loc.LocalizationManager.CurrentLanguage = "Russia";
				}
		}else if(userInfo.locale.Equals("Portuguese")||
			userInfo.locale.Equals("Português")||
			userInfo.locale.Equals("Portuguese")||
			userInfo.locale.Equals("pt_PT")){
				userInfo.localeACTIV = "Português";
				if(I2.Loc.LocalizationManager.HasLanguage("Portuguese")){
					I2.Loc.LocalizationManager.CurrentLanguage = "Portuguese";
				}
		}else{
			userInfo.localeACTIV = "English";	
			if(I2.Loc.LocalizationManager.HasLanguage("English")){
				I2.Loc.LocalizationManager.CurrentLanguage = "English";
			}
		}
		
		if(userOptions.DEVISE.Equals("WEB")) {

			userInfo.add_ads = false;
			
				GameObject g = (GameObject)Resources.Load("frBar", typeof(GameObject));
                // frBar is placed at y = -645 with scale 2 and kept in _frBar.
                _frBar = Instantiate(g, new Vector3(0, -645, 0), Quaternion.identity) as GameObject;
				_frBar.gameObject.transform.localScale = new Vector3(2 ,2 ,2);
			
		}

		// The billing callback starts DownloadAndCache, so the level download waits until billing
		// answers, whatever its result.
		GetComponent<apiScript>().takeBillingNEW(billing);	
		
		if(!userInfo.idParent.Equals("")){
			// The second argument packs DEVISE and three platform values separated by "-/-"; the
			// user id is idParent when set, otherwise the device id.
			CrashReporting.Init ("YOUR_CRASH_REPORTING_APP_ID", "/-"+userOptions.DEVISE+"-/-"+Application.isMobilePlatform+"-/-"+Application.isWebPlayer+"-/-"+Application.platform,userInfo.idParent);
		}else{
			CrashReporting.Init ("YOUR_CRASH_REPORTING_APP_ID", "/-"+userOptions.DEVISE+"-/-"+Application.isMobilePlatform+"-/-"+Application.isWebPlayer+"-/-"+Application.platform,userInfo.id);
		}

	}
	
	/// <summary>
	/// Sends the real ini request with device, date and profile fields, and hands the reply to n_f
	/// either directly or through the retry in netFailed_ini.
	/// </summary>
	IEnumerator send_json_startLocation_api_soc() {

		
		WWWForm form = new WWWForm();
		form.AddField("do", "ini");
		form.AddField("uid",userInfo.id);
		form.AddField("locale",userInfo.locale);
		
		form.AddField("deviceModel",SystemInfo.deviceModel);
		form.AddField("operatingSystem",SystemInfo.operatingSystem);
		form.AddField("deviceType",SystemInfo.deviceType.ToString());
		
		 // data2 is yesterday's local date and data is today's, both as yyyy-MM-dd, so the server
		 // can compare them to decide on the daily bonus.
		 DateTime dateTimeDefault = DateTime.Now.AddDays(-1);
		 string dateFormattedDefault = dateTimeDefault.ToString("yyyy-MM-dd");
		
		form.AddField("data2", dateFormattedDefault);
		
		 string dateFormattedDefault2 = DateTime.Now.ToString("yyyy-MM-dd");
		
		form.AddField("data", dateFormattedDefault2);
		
		form.AddField("fr_str",userInfo.fr_str_uid);
		
		
		
		
		form.AddField("name",userInfo.fulName);
		form.AddField("first_name",userInfo.first_name);
		form.AddField("picture",userInfo.picture);
		
		
		if(userOptions.DEVISE.Equals("WEB")) {
			form.AddField("soc",userOptions.soc);
		}else{
			form.AddField("soc",userOptions.DEVISE);
		}
		
		
		
		
		
		// Upload to a cgi script
	Debug.Log(statics.userOptions._url_server+"php/"+statics.userOptions._url_server_vers_php+"/ini.php");
		WWW www = new WWW (statics.userOptions._url_server+"php/"+statics.userOptions._url_server_vers_php+"/ini.php", form);
		
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{ Debug.Log ("www.error "+www.error.ToString() );
			// The retry uses the n_f callback, so a late success continues the normal start-up
			// path.
			_crossAndSoc.netFailed_ini(form,statics.userOptions._url_server+"php/"+statics.userOptions._url_server_vers_php+"/ini.php",true,n_f);
		
		}else{
			n_f(www.text);
		}
		
		

	}
	
		/// <summary>
		/// Handles the "reload" reply after resume: it refreshes money, flag and the countdown and
		/// updates the flag label. It neither restarts nor stops timer_flag, so the running timer
		/// simply continues from the new timeForUpFlag.
		/// </summary>
		public void reload(string www) {
		
		
		JSONObject j = new JSONObject(www);
		
		Debug.Log("reload ");
		
		
		userInfo.money =  int.Parse(j["response"]["information"]["mony"].ToString());
		userInfo.flag = int.Parse(j["response"]["information"]["flag"].ToString());
		
		timeForUpFlag = int.Parse(j["response"]["information"]["upTimeInt"].ToString());
		
		
		_StartLocation_.transform.Find("flaftx").gameObject.GetComponent<tk2dTextMesh>().text = userInfo.flag.ToString();
		
		
	}
	
	
	/// <summary>
	/// The main ini handler. It fills userInfo and userOptions, builds StartLocation with hidden
	/// buttons, picks the language and requests billing. Unlike nn_f it only stores timeForUpFlag
	/// and leaves starting timer_flag to DownloadAndCache.
	/// </summary>
	public void n_f(string www) {
		
		
		JSONObject j = new JSONObject(www);
		
		if(int.Parse(j["response"]["information"]["removeADS"].ToString()) == 1){
			userInfo.add_ads = false;
		}
		
		userInfo.mapflag = j["response"]["information"]["flagmap"].str;
		userInfo.kubmap = j["response"]["information"]["kubmap"].str;
		
		userInfo.freandsArr = j["response"]["friends"];
		
		
		userInfo.flag =  int.Parse(j["response"]["information"]["flag"].ToString());	
		userInfo.money =  int.Parse(j["response"]["information"]["mony"].ToString());	
		userInfo.level =  int.Parse(j["response"]["information"]["level"].ToString());	
		
		
		userInfo.maxFlag =  int.Parse(j["response"]["information"]["maxFlag"].ToString());	
		
		
		userInfo.locale =  j["response"]["information"]["systemLanguage"].str;	
		
		userInfo.sound =  int.Parse(j["response"]["information"]["sound"].ToString());
		
		
		userInfo.sunduk_type = int.Parse(j["response"]["sunduk"]["type"].ToString());	
		userInfo.sunduk_sumsunduk = int.Parse(j["response"]["sunduk"]["sumsunduk"].ToString());	
		
		
		
		userOptions.open_soc_network = bool.Parse(j["response"]["information"]["open_soc"].ToString());
		
			if(userInfo.sound == 1){
				AudioListener.volume = 1;
			}else{
				AudioListener.volume = 0;
			}
		
		// final_level and posting_level are read only on this path.
		userOptions.finishlevel =  int.Parse(j["response"]["information"]["final_level"].ToString());
		userOptions.posting_url =  j["response"]["information"]["posting_level"].str;
		
		userInfo.multiplicity_ads = int.Parse(j["response"]["information"]["multiplicity_ads"].ToString());
		userInfo.multiplicity = int.Parse(j["response"]["information"]["multiplicity"].ToString());
		userInfo.action_send_pins = bool.Parse(j["response"]["information"]["action_send_pins"].ToString());
		
		
		// timeForUpFlag is stored only while below the cap; at the cap it keeps its previous value
		// and no countdown runs.
		if(userInfo.flag >=userInfo.maxFlag){
			
		}else {
		 timeForUpFlag = int.Parse(j["response"]["information"]["upTimeInt"].ToString());
		}
		
		userInfo.helpCount = int.Parse(j["response"]["information"]["helpCount"].ToString());	
		
		_StartLocation_ = Instantiate (Resources.Load ("StartLocation", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		_StartLocation_.name = "StartLocation";
		
		_StartLocation_.transform.Find("ButtonOK").gameObject.SetActive(false);
		_StartLocation_.transform.Find("ButtonFB").gameObject.SetActive(false);
		_StartLocation_.transform.Find("ButtonHELP").gameObject.SetActive(false);
		_StartLocation_.transform.Find("ButtonREAT").gameObject.SetActive(false);
		_StartLocation_.transform.Find("ButtonMAIL").gameObject.SetActive(false);
		_StartLocation_.transform.Find("ButtonSHARE").gameObject.SetActive(false);
		
		 _StartLocation_.transform.Find("timertx").gameObject.GetComponent<tk2dTextMesh>().text = "";
		
		_StartLocation_.transform.Find("ButtonMENU").gameObject.SetActive(false);
		
		dayBonus = bool.Parse(j["response"]["dayBonus"]["isDayBonus"].ToString());
		dataBonus = int.Parse(j["response"]["dayBonus"]["dayBonus"].ToString());
		Instantiate(Resources.Load("zagl_up", typeof(GameObject)), Vector3.zero, Quaternion.identity);
		
		if(j["response"]["messages_pins"]){
			userInfo.messageArr = j["response"]["messages_pins"];
			_StartLocation_.transform.Find("ButtonMAIL/moyak").gameObject.SetActive(true);
			
			_StartLocation_.transform.Find("ButtonMAIL/moyak/tx").gameObject.GetComponent<tk2dTextMesh>().text = j["response"]["messages_pins"].Count.ToString();
			
			
		}else{
			_StartLocation_.transform.Find("ButtonMAIL/moyak").gameObject.SetActive(false);
		}
		
		if(userInfo.locale.Equals("English")||
			userInfo.locale.Equals("English")||
			userInfo.locale.Equals("English")||
			statics.userInfo.locale.Equals("en_GB")||
			statics.userInfo.locale.Equals("en_IN")||
			statics.userInfo.locale.Equals("en_PI")||
			statics.userInfo.locale.Equals("en_UD")||
			statics.userInfo.locale.Equals("en_US")){
				userInfo.localeACTIV = "English";	
				if(I2.Loc.LocalizationManager.HasLanguage("English")){
					I2.Loc.LocalizationManager.CurrentLanguage = "English";
				}
		}else if(userInfo.locale.Equals("French")||
			userInfo.locale.Equals("Français")||
			userInfo.locale.Equals("French")||
			statics.userInfo.locale.Equals("fr_FR")||
			statics.userInfo.locale.Equals("fr_CA")){
				userInfo.localeACTIV = "Français";	
				if(I2.Loc.LocalizationManager.HasLanguage("French")){
					I2.Loc.LocalizationManager.CurrentLanguage = "French";
				}
		}else if(userInfo.locale.Equals("German")||
			userInfo.locale.Equals("Deutsch")||
			userInfo.locale.Equals("German")||
			statics.userInfo.locale.Equals("de_DE")){
				userInfo.localeACTIV = "Deutsch";
				if(I2.Loc.LocalizationManager.HasLanguage("German")){
					I2.Loc.LocalizationManager.CurrentLanguage = "German";
				}
		}else if(userInfo.locale.Equals("Spanish")||
			userInfo.locale.Equals("Español")||
			userInfo.locale.Equals("Spanish")||
			userInfo.locale.Equals("es_LA")||
			userInfo.locale.Equals("es_ES")||
			userInfo.locale.Equals("es_MX")||
			userInfo.locale.Equals("es_CL")||
			userInfo.locale.Equals("es_CO")||
			statics.userInfo.locale.Equals("es_VE")){
				userInfo.localeACTIV = "Español";
				if(I2.Loc.LocalizationManager.HasLanguage("Spanish")){
					I2.Loc.LocalizationManager.CurrentLanguage = "Spanish";
				}
		}else if(userInfo.locale.Equals("Italian")||
			userInfo.locale.Equals("Italiano")||
			userInfo.locale.Equals("Italian")||
			userInfo.locale.Equals("it_IT")){
				userInfo.localeACTIV = "Italiano";
				if(I2.Loc.LocalizationManager.HasLanguage("Italian")){
					I2.Loc.LocalizationManager.CurrentLanguage = "Italian";
				}
		}else if(userInfo.locale.Equals("Russia")||
			userInfo.locale.Equals("Ukrainian")||
			userInfo.locale.Equals("Русский")||
			userInfo.locale.Equals("Russian")||
			userInfo.locale.Equals("ru_RU")){
				userInfo.localeACTIV = "Русский";
				
				if(I2.Loc.LocalizationManager.HasLanguage("Ukrainian")){
					I2.Loc.LocalizationManager.CurrentLanguage = "Russia";
				}
				
				if(I2.Loc.LocalizationManager.HasLanguage("Russia")){
					I2.Loc.LocalizationManager.CurrentLanguage = "Russia";
				}
		}else if(userInfo.locale.Equals("Portuguese")||
			userInfo.locale.Equals("Português")||
			userInfo.locale.Equals("Portuguese")||
			userInfo.locale.Equals("pt_PT")){
				userInfo.localeACTIV = "Português";
				if(I2.Loc.LocalizationManager.HasLanguage("Portuguese")){
					I2.Loc.LocalizationManager.CurrentLanguage = "Portuguese";
				}
		}else{
			userInfo.localeACTIV = "English";	
			if(I2.Loc.LocalizationManager.HasLanguage("English")){
				I2.Loc.LocalizationManager.CurrentLanguage = "English";
			}
		}

        GetComponent<apiScript>().takeBillingNEW(billing);	
		
		if(!userInfo.idParent.Equals("")){
			CrashReporting.Init ("YOUR_CRASH_REPORTING_APP_ID", "/-"+userOptions.DEVISE+"-/-"+Application.isMobilePlatform+"-/-"+Application.isWebPlayer+"-/-"+Application.platform,userInfo.idParent);
		}else{
			CrashReporting.Init ("YOUR_CRASH_REPORTING_APP_ID", "/-"+userOptions.DEVISE+"-/-"+Application.isMobilePlatform+"-/-"+Application.isWebPlayer+"-/-"+Application.platform,userInfo.id);
		}
		
	}
	

	
	/// <summary>
	/// The resp value is ignored; any billing answer moves on to the level download.
	/// </summary>
	private void billing(bool resp) {
		
		StartCoroutine (DownloadAndCache ());
			
	}
	
	/// <summary>
	/// True means the social login already exists, so the FB and HELP buttons are hidden; false
	/// shows them.
	/// </summary>
	public void visible_button_loggin(bool resp) {
		
		
		
		if(resp){
			_StartLocation_.transform.Find("ButtonFB").gameObject.SetActive(false);
			_StartLocation_.transform.Find("ButtonHELP").gameObject.SetActive(false);
		}else{
			_StartLocation_.transform.Find("ButtonFB").gameObject.SetActive(true);
			_StartLocation_.transform.Find("ButtonHELP").gameObject.SetActive(true);
		}
			
		
		
		
	}
	
	/// <summary>
	/// Registers for push notifications, where any exception is only logged, then downloads the
	/// level block for the current level. On success it reveals the StartLocation buttons, creates
	/// the game object and marks the session as started.
	/// </summary>
	IEnumerator DownloadAndCache () {

		try {
			NPBinding.NotificationService.RegisterForRemoteNotifications();
		}
		catch(Exception e) {
			Debug.Log(e.ToString());
		}
		
		
		WWWForm form = new WWWForm();
		form.AddField("do", "ini");
		
		// Levels are grouped in blocks of 30: level 45 gives 45/30f = 1.5, which Math.Floor makes
		// 1, so "level1.php" is requested; levels 1 to 29 use "level0.php".
		WWW www = new WWW("http://api.example/hotcould/php/levels/android/level"+Math.Floor(statics.userInfo.level/30f)+".php", form);
		

		
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{ Debug.Log ("error "+www.error.ToString() );
			// Once the retry gets through, the levels are asked for again.
			_crossAndSoc.netFailed(form, "http://api.example/hotcould/php/levels/android/level"+Math.Floor(statics.userInfo.level/30f)+".php", true, delegate(string s) { StartCoroutine (DownloadAndCache ()); });
		}else{
			userOptions.dataLevel = new JSONObject(www.text);
			
			// The rating and mail buttons, and the query that decides whether FB and HELP show,
			// exist only when the server allows the social network.
			if(userOptions.open_soc_network){
				GetComponent<apiScript>().isHasResponseSocNEW(visible_button_loggin);
				_StartLocation_.transform.Find("ButtonREAT").gameObject.SetActive(true);
				_StartLocation_.transform.Find("ButtonMAIL").gameObject.SetActive(true);
			}
			_StartLocation_.transform.Find("ButtonOK").gameObject.SetActive(true);
			_StartLocation_.transform.Find("ButtonSHARE").gameObject.SetActive(true);
			_StartLocation_.transform.Find("ButtonMENU").gameObject.SetActive(true);

			_StartLocation_.transform.Find("upzagl").gameObject.SetActive(false);
			
			 _StartLocation_.transform.Find("flaftx").gameObject.GetComponent<tk2dTextMesh>().text = userInfo.flag.ToString();
			
			
			isStart = true;
			
			
			
			
			
			// The bonus window opens at z = -122 and sets the lock, so the map cannot be closed
			// until removeDayBonus clears it.
			if(dayBonus) {
			DayBonus = Instantiate (Resources.Load ("DayBonus", typeof(GameObject)), new Vector3(0,0,-122), Quaternion.identity) as GameObject;
			DayBonus.name = "DayBonus";
			DayBonus.SendMessage("StartWind",dataBonus);
			isOtherWindows = true;
			}
			
			
			
			// The game object is created once and kept in _game, then hidden at once; the flag and
			// timer text code later reads coreGame and KrabText through it.
			_game = Instantiate (Resources.Load ("GameScena", typeof(GameObject)), new Vector3(-233.9436f, -55.83917f, 0), Quaternion.identity) as GameObject;
			_game.name = "gameMC";
			
			
			_game.gameObject.transform.Find("coreGame").GetComponent<coreGame>()._typeSunduk = userInfo.sunduk_type;
			_game.gameObject.transform.Find("coreGame").GetComponent<coreGame>()._sumPriz = userInfo.sunduk_sumsunduk;
			
			if(userInfo.flag >=userInfo.maxFlag){
			
			}else {
			 // Below the cap, the countdown starts here, using the timeForUpFlag that n_f stored.
			 InvokeRepeating("timer_flag",1,1);
			}
			
			_game.SetActive(false);
			
			_StartLocation_.transform.Find("youleveltx").gameObject.GetComponent<tk2dTextMesh>().text = _game.gameObject.transform.Find("coreGame").GetComponent<I2.Loc.KrabText>().getYouLevelStartLoc();
			
			// At the cap, the timer label shows the maximum text instead of a countdown.
			if(userInfo.flag >=userInfo.maxFlag){
				_StartLocation_.transform.Find("timertx").gameObject.GetComponent<tk2dTextMesh>().text = _game.gameObject.transform.Find("coreGame").GetComponent<I2.Loc.KrabText>().getMaximumStartLoc();
			}

		
		
		
			// From here on, pause and resume send state to the server.
			start_g = true;
			
			Resources.UnloadUnusedAssets();
			
			Application.ExternalCall("testf");
			
			www.Dispose();
			
		}
	
	}
	
	public void FBlogin(){
		
		GameObject.Find("/CrossAndSoc").GetComponent<crossAndSoc>().bankWaiting();
		
		GetComponent<apiScript>().takeParentNew(null_fun);
	
	}
	
	private void null_fun(bool resp){
		
		 GameObject.Find("/CrossAndSoc").GetComponent<crossAndSoc>().destroy_miniWindBay();
		
		if(resp) {
			
			if(userInfo.messageArr.Count > 0){			
				_StartLocation_.transform.Find("ButtonMAIL/moyak").gameObject.SetActive(true);
				_StartLocation_.transform.Find("ButtonMAIL/moyak/tx").gameObject.GetComponent<tk2dTextMesh>().text =  userInfo.messageArr.Count.ToString();
			}else{
				_StartLocation_.transform.Find("ButtonMAIL/moyak").gameObject.SetActive(false);
			}
		}
		
		
		if(resp){
			_StartLocation_.transform.Find("ButtonFB").gameObject.SetActive(false);
			_StartLocation_.transform.Find("ButtonHELP").gameObject.SetActive(false);
		}else{
			_StartLocation_.transform.Find("ButtonHELP").gameObject.SetActive(true);
			_StartLocation_.transform.Find("ButtonFB").gameObject.SetActive(true);
		}
		
	}	
	
	
	/// <summary>
	/// Posts "reload" for this uid and applies the reply with reload; a network error is only
	/// logged and not retried.
	/// </summary>
	IEnumerator send_reload(){
		
			WWWForm form = new WWWForm();
			form.AddField("do", "reload");
			form.AddField("uid",userInfo.id);
			
			WWW www = new WWW (statics.userOptions._url_server+"php/"+statics.userOptions._url_server_vers_php+"/ini.php", form);
		
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{ 
			Debug.Log ("www.error "+www.error.ToString() );
		}else{
			
			reload(www.text);
		}


}
	
	
	
	
	
	/// <summary>
	/// Posts the current level, money and flag plus both map layouts. Because it reads _game, it
	/// needs DownloadAndCache to have finished first.
	/// </summary>
	IEnumerator send_exit(){
		
		if(userOptions.isExit){
			WWWForm form = new WWWForm();
			form.AddField("do", "exit");
			form.AddField("uid",userInfo.id);
			form.AddField("level",userInfo.level);	
			form.AddField("mony",userInfo.money);	
			form.AddField("flag",userInfo.flag);
			
			
			string strKubik = "";
			// Only active kubik_flags are included, each as localPosition "x,y;"; two active at
			// (1,2) and (3,4) give "1,2;3,4;".
			for(int i=0; i<_game.transform.Find ("coreGame").GetComponent<coreGame> ().kubik_flags.Count; i++){
				
				if((_game.transform.Find ("coreGame").GetComponent<coreGame> ().kubik_flags[i] as GameObject).activeSelf) {
					strKubik = strKubik + (_game.transform.Find ("coreGame").GetComponent<coreGame> ().kubik_flags[i] as GameObject).transform.localPosition.x+","+(_game.transform.Find ("coreGame").GetComponent<coreGame> ().kubik_flags[i] as GameObject).transform.localPosition.y+";";
				}
			
			}
			form.AddField("kubmap",strKubik);
			
			
			
			string str = "";
			for(int i=0; i<_game.transform.Find ("coreGame").GetComponent<coreGame> ().all_flags.Count; i++){
				
				// Every entry of all_flags is included, using world position rather than local
				// position.
				str = str + (_game.transform.Find ("coreGame").GetComponent<coreGame> ().all_flags[i] as GameObject).transform.position.x+","+(_game.transform.Find ("coreGame").GetComponent<coreGame> ().all_flags[i] as GameObject).transform.position.y+";";
			
			}
			form.AddField("flagmap",str);
			
			WWW www = new WWW (statics.userOptions._url_server+"php/"+statics.userOptions._url_server_vers_php+"/ini.php", form);
		
		yield return www;
		// A failed exit post is only logged; the values are sent again the next time send_exit
		// runs.
		if (!string.IsNullOrEmpty(www.error))
		{ 
			Debug.Log ("www.error "+www.error.ToString() );
		
		
		
		}
		}
		
	}
	
	/// <summary>
	/// StartCoroutine by name lets the coroutine be started as a string, and isStart keeps it from
	/// running before _game exists.
	/// </summary>
	void OnApplicationQuit() {
		
		if(isStart) {
			if(userOptions.isExit) {
				StartCoroutine("send_exit");
			}
		}
	}
	void OnApplicationPause() {
		
		if(isStart) {
			if(userOptions.isExit) {
				StartCoroutine("send_exit");
			}
		}
	}
	
	/// <summary>
	/// Returns from the game to the map: it clears the lock, swaps which object is active, saves
	/// state to the server and refreshes the flag and level labels.
	/// </summary>
	public void GameFalseMapTrue(){
		
		isOtherWindows = false;
		_StartLocation_.SetActive(true);
		_game.SetActive(false);
		
		if(userOptions.isExit){
			StartCoroutine("send_exit");
		}
		
		_StartLocation_.transform.Find("flaftx").gameObject.GetComponent<tk2dTextMesh>().text = statics.userInfo.flag.ToString();
		
		_StartLocation_.transform.Find("youleveltx").gameObject.GetComponent<tk2dTextMesh>().text = _game.gameObject.transform.Find("coreGame").GetComponent<I2.Loc.KrabText>().getYouLevelStartLoc();
		
	}
	
	/// <summary>
	/// Shows the map again without hiding the game; the timer label gets the maximum text, and a
	/// running timer_flag overwrites it on its next tick.
	/// </summary>
	public void MapTrue(){
		
		isOtherWindows = false;
		
		_StartLocation_.SetActive(true);
		
		_StartLocation_.transform.Find("timertx").gameObject.GetComponent<tk2dTextMesh>().text = _game.gameObject.transform.Find("coreGame").GetComponent<I2.Loc.KrabText>().getMaximumStartLoc();
		_StartLocation_.transform.Find("flaftx").gameObject.GetComponent<tk2dTextMesh>().text = statics.userInfo.flag.ToString();
		
		_StartLocation_.transform.Find("youleveltx").gameObject.GetComponent<tk2dTextMesh>().text = _game.gameObject.transform.Find("coreGame").GetComponent<I2.Loc.KrabText>().getYouLevelStartLoc();
	}
	
	/// <summary>
	/// Hides the map only when no other window holds the lock, and then takes the lock itself.
	/// </summary>
	public void MapFalse(){
		
		if(blochim_start_location()){
			isOtherWindows = true;
			
			_StartLocation_.SetActive(false);
		}
		
		
	}
	
	/// <summary>
	/// Enters the game from the map under the same lock check, and restarts coreGame's progress
	/// bar.
	/// </summary>
	public void levelMapFalse(){
		
		if(blochim_start_location()){
			isOtherWindows = true;
			
			_StartLocation_.SetActive(false);
			
			_game.SetActive(true);
			
			_game.transform.Find("coreGame").GetComponent<coreGame>().restarMoveProgressBar();
		}
		
		
	}
	
	
	/// <summary>
	/// Returns true only when no bonus or help window is open.
	/// </summary>
	private bool blochim_start_location(){
		
		if(!isOtherWindows){
			
			return true;
			
		}
		
		return false;
	}
	
	
	/// <summary>
	/// Each of the four remove methods clears the lock, and when a help window exists it destroys
	/// the window and sets the canvas PZoom's is_blochim_vse back to false.
	/// </summary>
	public void removeHelp(){
		
		isOtherWindows = false;
		
		if(helpWind){
			
			Destroy(helpWind);	
			helpWind = null;
			
			_game.transform.Find("ParentObject").transform.Find("holst").GetComponent<PZoom>().is_blochim_vse  = false;
			
			
		}
		
	}
	
	public void removeHelpInGame(){
		isOtherWindows = false;
		
		if(helpWind){
			
			Destroy(helpWind);	
			helpWind = null;
			
			_game.transform.Find("ParentObject").transform.Find("holst").GetComponent<PZoom>().is_blochim_vse  = false;
			
			
		}
		
	}
	
	public void removeHelpInGameKubik(){isOtherWindows = false;
		
		if(helpWind){
			
			Destroy(helpWind);	
			helpWind = null;
			
			_game.transform.Find("ParentObject").transform.Find("holst").GetComponent<PZoom>().is_blochim_vse  = false;
			
			// The Kubik path counts the help use, applies it through coreGame.kubikHELP and posts
			// the new count; the Sprosit path below counts it but does not post it.
			userInfo.helpCount ++;
			_game.transform.Find("coreGame").GetComponent<coreGame>().kubikHELP();
			StartCoroutine(send_helpCount());
			
		}
		
	}
	
	public void removeHelpInGameSprosit(){isOtherWindows = false;
		
		if(helpWind){
			
			Destroy(helpWind);	
			helpWind = null;
			
			_game.transform.Find("ParentObject").transform.Find("holst").GetComponent<PZoom>().is_blochim_vse  = false;
			
			userInfo.helpCount ++;
			_game.transform.Find("coreGame").GetComponent<coreGame>().ask_IEnumerator();
			
			
		}
		
	}
	
	
	/// <summary>
	/// Opens the map help window at z = -330 with page 1 and the reload button on, and takes the
	/// lock.
	/// </summary>
	public void addHelp(){
		isOtherWindows = true;
		
		helpWind = Instantiate (Resources.Load ("helpWind", typeof(GameObject)), new Vector3(0,0,-330), Quaternion.identity) as GameObject;
		
		helpWind.name = "helpWind";
		helpWind.SendMessage("reloadHelp",1);
		helpWind.SendMessage("button_reload",true);
		
	}
	
	
	
	
	/// <summary>
	/// Opens the in-game help at z = -142 with the given count and the reload button off; it does
	/// not take the lock.
	/// </summary>
	public void addHelpInGame(int count){
		
		helpWind = Instantiate (Resources.Load ("helpWind", typeof(GameObject)), new Vector3(0,0,-142), Quaternion.identity) as GameObject;
		
		helpWind.name = "helpWind";
		helpWind.SendMessage("reloadHelp",count);
		helpWind.SendMessage("button_reload",false);
		
	}
	
	
	/// <summary>
	/// Applies the day bonus: 1 gives +10 flags, 2 gives +15 flags, 3 gives +20 money, 4 gives +25
	/// money, and any other value gives +50 flags. It then closes the window and releases the lock.
	/// </summary>
	public void removeDayBonus(){
		
		if(dataBonus == 1){
		 flag_plus(10);
		}else if(dataBonus == 2){
		 flag_plus(15);
		}else if(dataBonus == 3){
		 mony_plus(20);
		}else if(dataBonus == 4){
		 mony_plus(25);
		}else{
		 flag_plus(50);
		}
		
		
		
		if(DayBonus){
			
			Destroy(DayBonus);
			DayBonus = null;
		}		
		
		isOtherWindows = false;
	}
	
	/// <summary>
	/// Plays this object's AudioSource and adds to money; the game label is updated only when _game
	/// exists.
	/// </summary>
	public void mony_plus(int i){
		
		GetComponent<AudioSource>().Play();
		
		userInfo.money = userInfo.money + i;
		
		if(_game){
			_game.transform.Find("money_mc/TextMesh").gameObject.GetComponent<tk2dTextMesh>().text = userInfo.money.ToString();
		}
		
		
	}
	
	/// <summary>
	/// Adds flags without clamping, so 48 + 10 with a cap of 50 stores 58. At or above the cap it
	/// stops the countdown and shows the maximum text, then updates both labels and posts "exit".
	/// </summary>
	public void flag_plus(int i){
		
		userInfo.flag = userInfo.flag + i;
		
		if(userInfo.flag >=userInfo.maxFlag){
		if(IsInvoking("timer_flag")){
			CancelInvoke("timer_flag");
		}
		_StartLocation_.transform.Find("timertx").gameObject.GetComponent<tk2dTextMesh>().text = _game.gameObject.transform.Find("coreGame").GetComponent<I2.Loc.KrabText>().getMaximumStartLoc();
		}
		
		_StartLocation_.transform.Find("flaftx").gameObject.GetComponent<tk2dTextMesh>().text = userInfo.flag.ToString();
		
		if(_game){
			_game.transform.Find("flag_mc/TextMesh").gameObject.GetComponent<tk2dTextMesh>().text = userInfo.flag.ToString();
		}
		
		if(userOptions.isExit){
			StartCoroutine("send_exit");
		}
		
	}
	
	/// <summary>
	/// Subtracts flags. Only when this step crosses from the cap to below it does a fresh
	/// 600-second countdown start and the server receive the start time: with a cap of 50, going
	/// from 52 to 47 restarts the timer, while going from 48 to 43 leaves the running one alone.
	/// </summary>
	public void flag_minus(int i){
		
		userInfo.flag = userInfo.flag - i;
		
		if(userInfo.flag < userInfo.maxFlag && userInfo.flag + i >= userInfo.maxFlag){
			if(IsInvoking("timer_flag")){
			CancelInvoke("timer_flag");
		}
		timeForUpFlag = 600;
		InvokeRepeating("timer_flag",1,1);
		
		
		StartCoroutine(send_timer());
		
		}
		
		// Still at or above the cap after subtracting, for example 60 - 5 = 55, so the countdown
		// stays stopped.
		if(userInfo.flag >=userInfo.maxFlag){
			if(IsInvoking("timer_flag")){
				CancelInvoke("timer_flag");
			}
		_StartLocation_.transform.Find("timertx").gameObject.GetComponent<tk2dTextMesh>().text = _game.gameObject.transform.Find("coreGame").GetComponent<I2.Loc.KrabText>().getMaximumStartLoc();
		}
		
	}
	
	/// <summary>
	/// Runs once a second. At the cap it stops itself and shows the maximum text. When the
	/// countdown reaches zero it adds 5 flags, clamped to maxFlag, tells the server, and restarts
	/// at 600 while still below the cap. Otherwise it counts down one second and shows the
	/// remaining time.
	/// </summary>
	private void timer_flag() {
		
		if(userInfo.flag >=userInfo.maxFlag){
			
			if(IsInvoking("timer_flag")){
				CancelInvoke("timer_flag");
			}
			
			_StartLocation_.transform.Find("timertx").gameObject.GetComponent<tk2dTextMesh>().text = _game.gameObject.transform.Find("coreGame").GetComponent<I2.Loc.KrabText>().getMaximumStartLoc();
			
			return;
			
		}else if(timeForUpFlag<=0){
			// The repeat is cancelled before anything else so that the InvokeRepeating below does
			// not add a second timer.
			if(IsInvoking("timer_flag")){
				CancelInvoke("timer_flag");
			}
			// With flag 47 and a cap of 50, this gives 52, which is clamped to 50, so the else
			// branch shows the maximum text and no new countdown starts.
			userInfo.flag = userInfo.flag +5;
			if(userInfo.flag>userInfo.maxFlag){
				userInfo.flag = userInfo.maxFlag;
			}
		
			StartCoroutine(send_timerUP());
			
							
		_StartLocation_.transform.Find("flaftx").gameObject.GetComponent<tk2dTextMesh>().text = userInfo.flag.ToString();
		
			if(userInfo.flag < userInfo.maxFlag){
			timeForUpFlag = 600;
			InvokeRepeating("timer_flag",1,1);
			
				if(_game){
					
					_StartLocation_.transform.Find("timertx").gameObject.GetComponent<tk2dTextMesh>().text = _game.gameObject.transform.Find("coreGame").GetComponent<I2.Loc.KrabText>().getTimer(dataInString(timeForUpFlag));
				}
			}else{
			
				if(_game){
					_StartLocation_.transform.Find("timertx").gameObject.GetComponent<tk2dTextMesh>().text = _game.gameObject.transform.Find("coreGame").GetComponent<I2.Loc.KrabText>().getMaximumStartLoc();
				}
			}
		
		}else{
			timeForUpFlag --;
			
			
				if(_game){
					_StartLocation_.transform.Find("timertx").gameObject.GetComponent<tk2dTextMesh>().text = _game.gameObject.transform.Find("coreGame").GetComponent<I2.Loc.KrabText>().getTimer(dataInString(timeForUpFlag));
			}
		}
		
		
			if(_game){
					_game.transform.Find("flag_mc/TextMesh").gameObject.GetComponent<tk2dTextMesh>().text = userInfo.flag.ToString();
			}
		
	}
	
	
	/// <summary>
	/// Formats seconds using the two largest units present: 600 gives "10:00" (m:s), 3725 gives
	/// "01:02" (h:m), 90061 gives "01:01" (d:h) and 5 gives "0:05".
	/// </summary>
	public string dataInString(int t){
		
		int d = t / (3600*24);
		int h = (t- 3600*24*d) / (3600);
		int m = (t - (3600*24*d + 3600*h))/60;
		int s = t - (3600*24*d + 3600*h + m*60);
		string clZero_M = "";
		string clZero_S = "";
		
		if(d>0){
			if(d<10){clZero_M = "0";}
			if(h<10){clZero_S = "0";}
			return clZero_M+d+":"+clZero_S+h;
		}else if(h>0){
			if(h<10){clZero_M = "0";}
			if(m<10){clZero_S = "0";}
			return clZero_M+h+":"+clZero_S+m;
		}else if(m>0){
			if(m<10){clZero_M = "0";}
			if(s<10){clZero_S = "0";}
			return clZero_M+m+":"+clZero_S+s;
		}else{
			if(s<10){clZero_M = "0";}
			return "0:"+clZero_M+s;
		}
	}
	
	
	
	
	
	
	
	
	/// <summary>
	/// Tells the server that a refill happened; on failure, netFailed gets the form without a
	/// callback, so nothing local runs after a retry.
	/// </summary>
	IEnumerator send_timerUP(){
		WWWForm form = new WWWForm();
				form.AddField("do", "timerUP");
				form.AddField("uid",userInfo.id);
				
				
				WWW www = new WWW (statics.userOptions._url_server+"php/"+statics.userOptions._url_server_vers_php+"/ini.php", form);
				
					yield return www;

				if (!string.IsNullOrEmpty(www.error))
				{ Debug.Log ("www.error "+www.error.ToString() );
					
				_crossAndSoc.netFailed(form,statics.userOptions._url_server+"php/"+statics.userOptions._url_server_vers_php+"/ini.php",false);
				
				
				} else {
					
					
				}
	}
	
	IEnumerator send_timer(){
		WWWForm form = new WWWForm();
				form.AddField("do", "timer");
				form.AddField("uid",userInfo.id);
				
				// Sends the current Unix time in whole seconds, truncated to int, as the moment
				// the new countdown began.
				form.AddField("timeForUpFlag",((int)(DateTime.UtcNow -  new DateTime(1970, 1, 1)).TotalSeconds));
				
				
				WWW www = new WWW (statics.userOptions._url_server+"php/"+statics.userOptions._url_server_vers_php+"/ini.php", form);
				
					yield return www;

				if (!string.IsNullOrEmpty(www.error))
				{ Debug.Log ("www.error "+www.error.ToString() );
					
				_crossAndSoc.netFailed(form,statics.userOptions._url_server+"php/"+statics.userOptions._url_server_vers_php+"/ini.php",false);
				
				} else {
					
				}
	}
	
	
	
	/// <summary>
	/// Posts the current helpCount for this uid; a failure goes to netFailed without a callback.
	/// </summary>
	IEnumerator send_helpCount(){
		WWWForm form = new WWWForm();
				form.AddField("do", "helpcount");
				form.AddField("uid",userInfo.id);
				
				
				form.AddField("count",userInfo.helpCount);
					WWW www = new WWW (statics.userOptions._url_server+"php/"+statics.userOptions._url_server_vers_php+"/ini.php", form);
					yield return www;

				if (!string.IsNullOrEmpty(www.error))
				{ Debug.Log ("www.error "+www.error.ToString() );
					
					_crossAndSoc.netFailed(form,statics.userOptions._url_server+"php/"+statics.userOptions._url_server_vers_php+"/ini.php",false);
				
				} else {
					
				}
				
	}
	
	public void popal(){
		
	}
	
	
}
