/*
 * Runs one level of a picture-guessing game. LevelNEW reads the current level's entry from
 * statics.userOptions.dataLevel, shows its riddle, downloads its picture, builds the picture's
 * polygon collider and restores flags the server has saved. Taps go through popal or popal_mobile
 * to upal_flag, which spawns a flag with scoring rings sized from the level's max_dlina, and hint
 * purchases (kubikBT, kubikHELP, button_help_flag_one, nextLevelBt) add extra flags. A win goes
 * through winPush and winPlaha to restartLEVEL, whose send_level coroutine posts the next level to
 * the server and rebuilds from the reply. Most actions are gated by proverka_taskaen_scale_kubik,
 * which reads lock flags shared with the PZoom component on the picture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
public class coreGame : MonoBehaviour {
	/// <summary>
	/// Shared game state component found on /mainCore; used for spending flags, opening help
	/// windows and returning to the map.
	/// </summary>
	private statics core;
	public GameObject holst;
	/// <summary>
	/// Target fill for MoveProgressBar. The bar chases 1 minus this value, so 0.4 shows 0.6.
	/// smena_kraba picks the crab frame and bubble colour from it. LevelNEW resets it to 0.4, and
	/// nothing else in this class writes it.
	/// </summary>
	public float progressBarValu;
	public tk2dUIProgressBar progressBar;
	/// <summary>
	/// True on non-WEB devices once the first tap has shown the Aim marker; popal_mobile and
	/// LevelNEW clear it.
	/// </summary>
	private bool isAim;
	public tk2dSpriteAnimator krab;
	/// <summary>
	/// Number of hint flags help_flag places from the level's arrKubik list; rolled by kubikBT and
	/// kubikHELP.
	/// </summary>
	public int kubikCount;
	private GameObject _KubikAnimMc;
	private GameObject _flags_centr;
	/// <summary>
	/// Set when a kubik is rolled or restored from kubmap, and cleared only in restartLEVEL. While
	/// it is true, proverka_taskaen_scale_kubik refuses taps and purchases, but exitGame still
	/// works.
	/// </summary>
	public bool is_kubik_na_scene;
	/// <summary>
	/// Every flag spawned by upal_flag. send_level destroys them all and replaces the list before
	/// it requests the next level.
	/// </summary>
	public ArrayList all_flags=new ArrayList();
	/// <summary>
	/// Hint flags from help_flag and from the kubmap restore in LevelNEW; cleared together with
	/// all_flags in send_level.
	/// </summary>
	public ArrayList kubik_flags=new ArrayList();
	/// <summary>
	/// Velocity state that Mathf.SmoothDamp carries from frame to frame in MoveProgressBar.
	/// </summary>
	public float progressBarChaseVelocity;
	/// <summary>
	/// SmoothDamp time for MoveProgressBar. LevelNEW switches it from 0.007 to 1.7 around
	/// StartCoroutine.
	/// </summary>
	private float smoothTime;
	/// <summary>
	/// Last crab bubble text; it is passed back to KrabText.getTextBablKrab and replaced with the
	/// result.
	/// </summary>
	private string oldKrabText;
	private GameObject LevelComp;
	private GameObject finish;
	/// <summary>
	/// Chest object. While it exists, most actions are refused, and exitGame or removeSunduk
	/// destroys it.
	/// </summary>
	private GameObject SundukMc;
	private GameObject PrizSunduk = null;
	private GameObject noFlag;
	private GameObject CoolGame;
	private GameObject Aim;
	private PZoom holstGameObject;
	private crossAndSoc _crossAndSoc;
	/// <summary>
	/// Chest type and prize sum from the last send_level reply, passed to prizSunduk.priz by
	/// clikcSunduk.
	/// </summary>
	public int _typeSunduk;
	public int _sumPriz;
	public bool isTrigger=true;
	/// <summary>
	/// Levels divisible by this value show a chest instead of a picture, and send_level does not
	/// add the 2-coin reward for them.
	/// </summary>
	private int sunduk_level=30;
	/// <summary>
	/// Misses counted by proverka_na_pobedy after each flag drop while the level is not won. It is
	/// reset to 0 in LevelNEW and kubikBT, and set to -1 by kubikHELP and button_help_flag_one so
	/// that the next drop brings it back to 0.
	/// </summary>
	private int count_mimo_in_level_for_help_kunik;
	/// <summary>
	/// Set by winPush; while it is set, proverka_na_pobedy stops counting drops as misses.
	/// </summary>
	private bool pobeda_in_level;
	/// <summary>
	/// Placeholder picture taken from the holst sprite at Start and shown while a level picture
	/// downloads.
	/// </summary>
	private Texture _textureLoading;
	/// <summary>
	/// Looks up scene objects before LevelNEW builds the first level, because LevelNEW, zagadka and
	/// the flag code rely on core, holstGameObject, Aim and _textureLoading. The next-level button
	/// shows the price at index 8 of money_price.
	/// </summary>
	void Start () {
		core = GameObject.Find ("/mainCore").GetComponent<statics> ();
		transform.parent.Find ("ButtonOK").gameObject.SetActive (false);
		_textureLoading = holst.GetComponent<tk2dSpriteFromTexture> ().texture;
		transform.parent.Find ("ButtonNextLevel/tx").GetComponent<tk2dTextMesh> ().text = GameObject.Find ("/mainCore").GetComponent<statics> ().money_price[8].ToString ();
		_crossAndSoc = GameObject.Find ("/CrossAndSoc").GetComponent<crossAndSoc> ();
		holstGameObject=transform.parent.Find("ParentObject/holst").GetComponent<PZoom>();
		Aim = transform.parent.Find("ParentObject/FlagObject/Aim").gameObject;
		Aim.SetActive(false);
		LevelNEW ();
	}
	/// <summary>
	/// Callback for apiScript.buyNEW. Every completed purchase is forwarded to
	/// crossAndSoc.next_level, and only the "next_level" id also drops a free flag. On failure, the
	/// four coin shop ids open the coin failure window and any other id opens the pins failure
	/// window; both are then passed to error_add.
	/// </summary>
	public void buyResponse(string status,string id,string message){
		_crossAndSoc.destroy_miniWindBay ();
		if (status.Equals ("completed")) {
			if(id.Equals("next_level")){ 
			// (level - floor(level/30)*30 - 1) is the level's index within its pack of thirty
			// entries: level 31 gives 0 and level 59 gives 28. X is scaled by 1.02811*2.78125, and
			// Y by 2.860606 and negated, the same mapping LevelNEW uses for the collider path.
			float positionX = float.Parse (statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["arrKubik"] [0] [0].str) * 1.02811f * 2.78125f; 
			float positionY = float.Parse (statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["arrKubik"] [0] [1].str) * 2.860606f * (-1);
			
			// The offsets -712.4 and 472 match the collider offset set in LevelNEW, so the flag
			// lands on the level's first arrKubik point. Sound stays on.
			upal_flag (positionX + transform.parent.position.x - 712.4f, positionY + transform.parent.position.y + 472f,false);}
			// Runs for every completed id, so crossAndSoc receives the purchase id and message
			// whether or not a flag was dropped.
			_crossAndSoc.next_level ("next_level", string.Empty, id, string.Empty, message);
		} else {
			if (id.Equals ("250_coins_shop") || id.Equals ("1500_coins_shop") || id.Equals ("3000_coins_shop") || id.Equals ("7000_coins_shop")) {
				_crossAndSoc.bankCoinsFailed ();
			} else {
				_crossAndSoc.bankPinsFailed ();
			}
			_crossAndSoc.error_add (status,string.Empty, id, string.Empty, message);
		}
	}
	/// <summary>
	/// Buys a level skip through apiScript after crossAndSoc shows its waiting window; buyResponse
	/// handles the result.
	/// </summary>
	public void nextLevelBt(){
		if (proverka_taskaen_scale_kubik ()) {
			_crossAndSoc.bankWaiting ();
			GameObject.Find ("/mainCore").GetComponent<apiScript> ().buyNEW ("next_level", new apiScript.delegate_buy (buyResponse));
		}
	}
	/// <summary>
	/// Public entry that starts the plain share capture by name.
	/// </summary>
	public void ask_IEnumerator()
	{
		StartCoroutine("screen_s");
	}
	/// <summary>
	/// Screenshot share for the social-network path. It waits one frame and then for the end of
	/// frame, renders camera_resp into a screen-sized RenderTexture, reads that into a Texture2D
	/// and encodes it as PNG. ReadPixels reads from RenderTexture.active, so active is set before
	/// Render, and both active and targetTexture are cleared before the RenderTexture is destroyed.
	/// The message is the localized share text with {QUESTION} replaced by the riddle; it is sent
	/// with shareIMGSOC and answered through resp_sharefb.
	/// </summary>
	private IEnumerator screen_sFB()
	{
		yield return 0;
		yield return new WaitForEndOfFrame ();
		Camera camera=GameObject.Find("camera_resp").GetComponent<Camera>();
		camera.enabled=true;
		Texture2D captured = new Texture2D(Screen.width, Screen.height);
		RenderTexture rt = new RenderTexture(Screen.width, Screen.height,24);
		camera.targetTexture=rt;
		
		RenderTexture.active=rt;
		camera.Render();
		captured.ReadPixels(new Rect(0,0,Screen.width, Screen.height),0,0);
		captured.Apply();
		camera.targetTexture=null;
		RenderTexture.active=null;
		Destroy(rt);
		// The PNG bytes go into the form as the "image" field, and the Texture2D itself is also
		// passed to apiScript.
		byte[] bytes = captured.EncodeToPNG();
		WWWForm wwwForm = new WWWForm ();
		wwwForm.AddBinaryData("image", bytes, "InteractiveConsole.png");
		string str_share = I2.Loc.LocalizationManager.GetTermTranslation ("АПИ текст с фото при постинге").Replace ("{QUESTION}", zagadka ().Replace ("\\\"", "\"").Replace("`","'"));
		wwwForm.AddField ("message", str_share);
		GameObject.Find ("/mainCore").GetComponent<apiScript> ().shareIMGSOC (new apiScript.delegate_shareIMG(resp_sharefb), str_share, wwwForm,captured);
		camera.enabled=false;
	}
	/// <summary>
	/// Answer of apiScript.isHasResponseSocNEW, which askBT starts. True takes the social share
	/// path and false the plain one.
	/// </summary>
	private void buyIsFb(bool res){
		if (res) {
			StartCoroutine ("screen_sFB");
		} else {
			StartCoroutine ("screen_s");
		}
	}
	/// <summary>
	/// Same capture as screen_sFB, but sent with apiScript.shareIMG and answered through
	/// resp_share.
	/// </summary>
	private IEnumerator screen_s()
	{
		yield return 0;
		yield return new WaitForEndOfFrame ();
		Camera camera=GameObject.Find("camera_resp").GetComponent<Camera>();
		camera.enabled=true;
		Texture2D captured = new Texture2D(Screen.width, Screen.height);
		RenderTexture rt = new RenderTexture(Screen.width, Screen.height,24);
		camera.targetTexture=rt;
		
		RenderTexture.active=rt;
		camera.Render();
		captured.ReadPixels(new Rect(0,0,Screen.width, Screen.height),0,0);
		captured.Apply();
		camera.targetTexture=null;
		RenderTexture.active=null;
		Destroy(rt);
		byte[] bytes = captured.EncodeToPNG();
		WWWForm wwwForm = new WWWForm ();
		wwwForm.AddBinaryData("image", bytes, "InteractiveConsole.png");
		string str_share = I2.Loc.LocalizationManager.GetTermTranslation ("АПИ текст с фото при постинге").Replace ("{QUESTION}", zagadka ().Replace ("\\\"", "\"").Replace("`","'"));
		wwwForm.AddField ("message", str_share);
		GameObject.Find ("/mainCore").GetComponent<apiScript> ().shareIMG (new apiScript.delegate_shareIMG(resp_share), str_share, wwwForm,captured);
		camera.enabled=false;
	}
	/// <summary>
	/// Reports the share outcome to the server and closes the waiting window opened by askBT.
	/// </summary>
	private void resp_share(bool res){
		if (res) {
			StartCoroutine (send_ok_sms());
		} else {
			StartCoroutine (send_error_sms());
		}
		_crossAndSoc.destroy_miniWindBay ();
	}
	/// <summary>
	/// Same as resp_share, for the social-network share, using the _fb report events.
	/// </summary>
	private void resp_sharefb(bool res){
		if (res) {
			StartCoroutine (send_ok_fb());
		} else {
			StartCoroutine (send_error_fb());
		}
		_crossAndSoc.destroy_miniWindBay ();
	}
	/// <summary>
	/// Posts a one-field event ("do" plus DEVISE) to the game server's ini.php. The reply is
	/// ignored, and a network error is only logged. The next three coroutines differ only in the
	/// event name.
	/// </summary>
	private IEnumerator send_error_fb(){
		WWWForm form = new WWWForm ();
		form.AddField ("do", "ingame_error_fb");
		form.AddField ("DEVISE", statics.userOptions.DEVISE);
		WWW www = new WWW ((statics.userOptions._url_server + "php/" + statics.userOptions._url_server_vers_php + "/ini.php"),form);
		yield return www;
		if (!string.IsNullOrEmpty (www.error)) {
			Debug.Log ("www.error "+www.error.ToString());
		}
	}
	private IEnumerator send_ok_fb(){
		WWWForm form = new WWWForm ();
		form.AddField ("do", "ingame_ok_fb");
		form.AddField ("DEVISE", statics.userOptions.DEVISE);
		WWW www = new WWW ((statics.userOptions._url_server + "php/" + statics.userOptions._url_server_vers_php + "/ini.php"),form);
		yield return www;
		if (!string.IsNullOrEmpty (www.error)) {
			Debug.Log ("www.error "+www.error.ToString());
		}
	}
	private IEnumerator send_error_sms(){
		WWWForm form = new WWWForm ();
		form.AddField ("do", "ingame_error_sms");
		form.AddField ("DEVISE", statics.userOptions.DEVISE);
		WWW www = new WWW ((statics.userOptions._url_server + "php/" + statics.userOptions._url_server_vers_php + "/ini.php"),form);
		yield return www;
		if (!string.IsNullOrEmpty (www.error)) {
			Debug.Log ("www.error "+www.error.ToString());
		}
	}
	private IEnumerator send_ok_sms(){
		WWWForm form = new WWWForm ();
		form.AddField ("do", "ingame_ok_sms");
		form.AddField ("DEVISE", statics.userOptions.DEVISE);
		WWW www = new WWW ((statics.userOptions._url_server + "php/" + statics.userOptions._url_server_vers_php + "/ini.php"),form);
		yield return www;
		if (!string.IsNullOrEmpty (www.error)) {
			Debug.Log ("www.error "+www.error.ToString());
		}
	}
	/// <summary>
	/// Share button. It is refused while the lock conditions hold. Otherwise it shows the waiting
	/// window and, when social networks are enabled, asks apiScript which share path to use before
	/// capturing.
	/// </summary>
	public void askBT(){
		if (proverka_taskaen_scale_kubik ()) {
			_crossAndSoc.bankWaiting ();
			if (statics.userOptions.open_soc_network) {
				GameObject.Find ("/mainCore").GetComponent<apiScript> ().isHasResponseSocNEW (new apiScript.delegate_isHasResponseSoc (buyIsFb));
			} else {
				StartCoroutine ("screen_s");
			}
		}
	}
	public void openBankCoins(){
		_crossAndSoc.bankCoins ();
	}
	public void openBankPoints(){
		_crossAndSoc.bankPoints ();
	}
	/// <summary>
	/// Gate for taps and purchases. Returns false while PZoom has input blocked, a kubik is active,
	/// the picture is being scaled or a chest is shown.
	/// </summary>
	private bool proverka_taskaen_scale_kubik(){
		if (holstGameObject.is_blochim_vse) {
			return false;
		}
		if (is_kubik_na_scene) {
			return false;
		}
		if (holstGameObject.isScalePros) {
			return false;
		}
		if (SundukMc != null) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// Variant used by exitGame that ignores is_kubik_na_scene, so the player can leave with hint
	/// flags still on the picture.
	/// </summary>
	private bool proverka_taskaen_scale_kubikEXIT(){
		if (holstGameObject.is_blochim_vse) {
			return false;
		}
		if (holstGameObject.isScalePros) {
			return false;
		}
		if (SundukMc != null) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// Opens the out-of-flags shop window; removeShopInGame closes it.
	/// </summary>
	public void addShopInGame(){
		noFlag = Instantiate(Resources.Load("noFlag",typeof(GameObject)),new Vector3(0,0,-125) ,Quaternion.identity ) as GameObject;
		noFlag.name="noFlag";
	}
	public void removeShopInGame(){
		if (noFlag != null) {
			Destroy(noFlag);
			noFlag=null;
		}
	}
	/// <summary>
	/// Spends one flag to drop it 0.26 below the tapped hint button, and hides the button's parent.
	/// With no flags, the shop window opens instead.
	/// </summary>
	public void button_help_flag_one(Transform tr){
		if (statics.userInfo.flag >= 1) {
			count_mimo_in_level_for_help_kunik = -1;
			core.flag_minus (1);
			transform.parent.Find("flag_mc/TextMesh").GetComponent<tk2dTextMesh>().text =statics.userInfo.flag.ToString();
			tr.parent.gameObject.SetActive(false);
			upal_flag (tr.position.x, tr.position.y - 0.26f, false);
		} else {
			addShopInGame ();
		}
	}
	/// <summary>
	/// Free version of kubikBT: there is no price or lock check, and the miss counter is set to -1
	/// instead of 0. The roll animation object is parented here and later removed by destroyKubik.
	/// </summary>
	public void kubikHELP(){
		count_mimo_in_level_for_help_kunik = -1;
		transform.parent.Find("zagl_kub").gameObject.SetActive(true);
		transform.parent.Find("money_mc/TextMesh").GetComponent<tk2dTextMesh>().text =statics.userInfo.money.ToString();
		holstGameObject.kubik_scale();
		is_kubik_na_scene = true;
		holstGameObject.is_blochim_vse = true;
		// Random.Range with ints excludes the upper bound, so this draws from 1 to dlina_podskazok
		// inclusive. A draw of 7 is lowered to 6.
		kubikCount = Random.Range(1, int.Parse (statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["dlina_podskazok"].ToString ()) + 1);
		if (kubikCount == 7) {
			kubikCount = 6;
		}
		GameObject prefab= Resources.Load ("KubikAnimMc", typeof(GameObject)) as GameObject;
		_KubikAnimMc = Instantiate (prefab, new Vector3 (0.0f, 0.0f, -133.0f), Quaternion.identity) as GameObject;
		_KubikAnimMc.transform.parent=this.gameObject.transform;
	}
	/// <summary>
	/// Paid hint costing 40 coins, taken from the local money value. It blocks input, scales the
	/// picture through PZoom, rolls kubikCount and spawns KubikAnimMc. With too few coins, the coin
	/// bank opens instead.
	/// </summary>
	public void kubikBT(){
		if (proverka_taskaen_scale_kubik ()) {
			if (statics.userInfo.money >= 40) {
				transform.parent.Find("zagl_kub").gameObject.SetActive(true);
				statics.userInfo.money = statics.userInfo.money - 40;
				count_mimo_in_level_for_help_kunik=0;
				transform.parent.Find("money_mc/TextMesh").GetComponent<tk2dTextMesh>().text =statics.userInfo.money.ToString();
				holstGameObject.kubik_scale();
				is_kubik_na_scene = true;
				holstGameObject.is_blochim_vse = true;
				kubikCount = Random.Range(1, int.Parse (statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["dlina_podskazok"].ToString ()) + 1);
				if (kubikCount == 7) {
					kubikCount = 6;
				}
				GameObject prefab= Resources.Load ("KubikAnimMc", typeof(GameObject)) as GameObject;
				_KubikAnimMc = Instantiate (prefab, new Vector3 (0.0f, 0.0f, -133.0f), Quaternion.identity) as GameObject;
				_KubikAnimMc.transform.parent=this.gameObject.transform;
			} else {
				_crossAndSoc.bankCoins ();
			}
		}
	}
	/// <summary>
	/// Shows the prize window for the chest, using the type and sum from the last server reply.
	/// </summary>
	public void clikcSunduk(){
		PrizSunduk=Instantiate (Resources.Load("PrizSunduk",typeof(GameObject)),new Vector3(0,0,-125) ,Quaternion.identity ) as GameObject;
		PrizSunduk.name="PrizSunduk";
		PrizSunduk.gameObject.transform.GetComponent<prizSunduk>().priz(_typeSunduk,_sumPriz);
	}
	/// <summary>
	/// Posts the level advance for a chest level; the reply is not read.
	/// </summary>
	public void serverSunduk(){
		StartCoroutine (send_sunduk());
	}
	/// <summary>
	/// Closes the chest and its prize window, then moves on through restartLEVEL, which asks the
	/// server for the next level.
	/// </summary>
	public void removeSunduk(){
		if (SundukMc != null) {
			Destroy(SundukMc);
			SundukMc=null;
			Resources.UnloadUnusedAssets();
		}
		if (PrizSunduk != null) {
			Destroy(PrizSunduk);
			PrizSunduk=null;
			Resources.UnloadUnusedAssets();
		}
		restartLEVEL ();
	}
	public void addSunduk(){
		SundukMc=Instantiate (Resources.Load("SundukMc",typeof(GameObject)),new Vector3(-237,-53,-1) ,Quaternion.identity ) as GameObject;
		SundukMc.name="SundukMc";
	}
	/// <summary>
	/// Called when the roll animation ends. Removes it and places kubikCount hint flags.
	/// </summary>
	public void destroyKubik(){
		Destroy (_KubikAnimMc);
		help_flag();
	}
	/// <summary>
	/// With the finish screen up, leaving always works. Otherwise it is refused while input is
	/// blocked, the picture is scaling or a chest is shown. A chest and its prize window are
	/// destroyed after the map is shown.
	/// </summary>
	public void exitGame(){
		if (finish != null) {
			Destroy(finish);
			finish=null;
			core.GameFalseMapTrue ();
			Resources.UnloadUnusedAssets();
		} else {
			if (proverka_taskaen_scale_kubikEXIT ()) {
				StopCoroutine ("MoveProgressBar");
				core.GameFalseMapTrue ();
				if (SundukMc != null) {
					Destroy (SundukMc);
					SundukMc = null;
					Resources.UnloadUnusedAssets ();
				}
				if (PrizSunduk != null) {
					Destroy (PrizSunduk);
					PrizSunduk = null;
					Resources.UnloadUnusedAssets ();
				}
			}
		}
	}
	/// <summary>
	/// Reloads the current level's riddle, progress bar and picture without rebuilding flags or the
	/// collider. On the final level it shows the finish screen instead.
	/// </summary>
	public void restarMoveProgressBar(){
		if (!(statics.userOptions.finishlevel == statics.userInfo.level)) {
			transform.parent.Find ("zagadka_text").gameObject.GetComponent<tk2dTextMesh> ().text = zagadka ().Replace ("\\\"", "\"").Replace("`","'");
			StartCoroutine ("MoveProgressBar");
			transform.parent.Find ("krabBablImg").gameObject.SetActive (false);
			transform.parent.Find ("krabBablText").gameObject.SetActive (false);
			// Clearing mainTexture before assigning the placeholder keeps the previous picture off
			// screen until requestHandler replaces it.
			holst.GetComponent<Renderer> ().material.mainTexture = null; 
			holst.GetComponent<Renderer> ().material.mainTexture = _textureLoading;
			WWW wwwLoader = new WWW (servet_loc_url()); 
			StartCoroutine (requestHandler (wwwLoader));
		} else {
			transform.parent.Find ("zagadka_text").gameObject.GetComponent<tk2dTextMesh> ().text = string.Empty;
			finish_f();
		}
	}
	/// <summary>
	/// Shows the level-complete panel after winPush's delay. If the level has no answer text, it
	/// picks one of the terms no_response_1 to no_response_4, because Random.Range(1, 5) excludes
	/// 5. The share button follows open_soc_network, and input stays blocked.
	/// </summary>
	private void winPlaha(){
		LevelComp=Instantiate (Resources.Load("LevelComp",typeof(GameObject)),new Vector3(0,0,-150) ,Quaternion.identity ) as GameObject;
		LevelComp.name="LevelComp";
		if (!otvet_loc ().Equals (string.Empty)) {
			LevelComp.gameObject.transform.Find ("levelOkTxArray").GetComponent<tk2dTextMesh> ().text = otvet_loc ().Replace ("\\\"", "\"").Replace("`","'");
		} else {
			string noY = "no_response_" + Random.Range (1, 5).ToString ();
			LevelComp.gameObject.transform.Find ("levelOkTxArray").GetComponent<tk2dTextMesh> ().text = I2.Loc.LocalizationManager.GetTermTranslation (noY);
		}
		if (statics.userOptions.open_soc_network) {
			LevelComp.gameObject.transform.Find ("ButtonShare").gameObject.SetActive (true);
		} else {
			LevelComp.gameObject.transform.Find ("ButtonShare").gameObject.SetActive (false);
		}
		holstGameObject.is_blochim_vse = true;
	}
	/// <summary>
	/// Advances past a chest level by posting the current flag and money values unchanged with
	/// level + 1. On a network error, the form and address go to crossAndSoc.netFailed without a
	/// callback. A successful reply is not parsed.
	/// </summary>
	private IEnumerator send_sunduk(){
		WWWForm form = new WWWForm ();
		form.AddField ("do", "level");
		form.AddField ("uid", statics.userInfo.id);
		form.AddField ("flag", statics.userInfo.flag);
		form.AddField ("mony", statics.userInfo.money);
		form.AddField ("level", statics.userInfo.level + 1);     
		string us = statics.userOptions._url_server + "php/" + statics.userOptions._url_server_vers_php + "/ini.php";
		WWW www = new WWW ((statics.userOptions._url_server + "php/" + statics.userOptions._url_server_vers_php + "/ini.php"),form);
		yield return www;
		if (!string.IsNullOrEmpty (www.error)) {
			Debug.Log ("www.error "+www.error.ToString());
			_crossAndSoc.netFailed (form, us, false, null);
		}
	}
	/// <summary>
	/// Sends the finished level and loads the next one. Normal levels report money + 2 and chest
	/// levels report money unchanged; flags are always reported unchanged. All flags on the picture
	/// are destroyed and both lists are replaced before the request, so nothing from this level
	/// carries into LevelNEW.
	/// </summary>
	private IEnumerator send_level(){
		WWWForm form = new WWWForm ();
		form.AddField ("do", "level");
		form.AddField ("uid", statics.userInfo.id);
		if ((statics.userInfo.level % sunduk_level) == 0) {
			form.AddField ("flag", statics.userInfo.flag);
			form.AddField ("mony", statics.userInfo.money);
		} else {
			form.AddField ("mony", statics.userInfo.money + 2);
			form.AddField ("flag", statics.userInfo.flag);
		}
		// Destroy takes effect at the end of the frame, while the lists are replaced immediately.
		for(int iz=0; iz< kubik_flags.Count; iz ++){
			Destroy((kubik_flags[iz] as GameObject));
		}
		for(int iz=0; iz< all_flags.Count; iz ++){
			Destroy((all_flags[iz] as GameObject));
		}
		kubik_flags=null;
		all_flags = null;
		kubik_flags = new ArrayList();
		all_flags = new ArrayList ();
		form.AddField ("level", statics.userInfo.level + 1);     
		WWW www = new WWW ((statics.userOptions._url_server + "php/" + statics.userOptions._url_server_vers_php + "/ini.php"),form);
		yield return www;
		if (!string.IsNullOrEmpty (www.error)) {
			Debug.Log ("www.error "+www.error.ToString());
			// netFailed receives if_error_www as its callback, which parses a reply the same way
			// as the success branch below.
			_crossAndSoc.netFailed (form, statics.userOptions._url_server + "php/" + statics.userOptions._url_server_vers_php + "/ini.php", true, new crossAndSoc.delegate_netFailed (if_error_www));
		} else {
			// The server's reply replaces flag, money, level, saved flag positions and kubik
			// positions, plus the next chest's type and prize. The local +2 is not applied here.
			JSONObject data = new JSONObject (www.text);
			statics.userInfo.flag = int.Parse (data ["response"] ["information"] ["flag"].ToString ());
			statics.userInfo.money = int.Parse (data ["response"] ["information"] ["mony"].ToString ());
			statics.userInfo.level = int.Parse (data ["response"] ["information"] ["level"].ToString ());
			statics.userInfo.mapflag = data ["response"] ["information"] ["flagmap"].str;
			statics.userInfo.kubmap = data ["response"] ["information"] ["kubmap"].str;
			_typeSunduk = int.Parse (data ["response"] ["sunduk"] ["type"].ToString ());
			_sumPriz = int.Parse (data ["response"] ["sunduk"] ["sumsunduk"].ToString ());
			// bool.Parse accepts the reply's true/false text in any letter case; any other text
			// throws. If the account plays on another device, the level is not rebuilt.
			if (bool.Parse (data ["response"] ["information"] ["game_other_device"].ToString ())) {
				_crossAndSoc.fbnotOneDevise();
			} else {
				LevelNEW ();
			}
		}
	}
	/// <summary>
	/// Callback that send_level passes to crossAndSoc.netFailed. It takes raw JSON reply text and
	/// applies it exactly as send_level's success branch does.
	/// </summary>
	public void if_error_www(string www){
		JSONObject data = new JSONObject (www);
		statics.userInfo.flag = int.Parse (data ["response"] ["information"] ["flag"].ToString ());
		statics.userInfo.money = int.Parse (data ["response"] ["information"] ["mony"].ToString ());
		statics.userInfo.level = int.Parse (data ["response"] ["information"] ["level"].ToString ());
		statics.userInfo.mapflag = data ["response"] ["information"] ["flagmap"].str;
		statics.userInfo.kubmap = data ["response"] ["information"] ["kubmap"].str;
		_typeSunduk = int.Parse (data ["response"] ["sunduk"] ["type"].ToString ());
		_sumPriz = int.Parse (data ["response"] ["sunduk"] ["sumsunduk"].ToString ());
		if (bool.Parse (data ["response"] ["information"] ["game_other_device"].ToString ())) {
			_crossAndSoc.fbnotOneDevise ();
		} else {
			LevelNEW ();
		}
	}
	/// <summary>
	/// Public re-entry to LevelNEW for other components.
	/// </summary>
	public void calbeakLEVEL(){
		LevelNEW ();
	}
	/// <summary>
	/// Closes the level-complete panel, clears the kubik lock and starts send_level by name.
	/// </summary>
	public void restartLEVEL(){
		if (LevelComp != null) {
			Destroy(LevelComp);
			LevelComp=null;
			Resources.UnloadUnusedAssets();
		}
		is_kubik_na_scene = false;
		StartCoroutine ("send_level");
	}
	/// <summary>
	/// Returns the current level's riddle in the current I2 language. Any other language falls back
	/// to the English field, and a null level entry gives an empty string. Callers replace \" with
	/// a plain quote and ` with ' before showing it.
	/// </summary>
	private string zagadka(){
		if (statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] == null) {
			return string.Empty;
		}
		if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("English")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["zagadka_English"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("French")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["zagadka_French"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("German")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["zagadka_German"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Spanish")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["zagadka_Spanish"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Italian")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["zagadka_Italian"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Dutch")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["zagadka_Dutch"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Russia")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["zagadka_Russia"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Portuguese")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["zagadka_Portuguese"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Danish")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["zagadka_Danish"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Hungarian")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["zagadka_Hungarian"].str;
		} else {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["zagadka_English"].str;
		}
	}
	/// <summary>
	/// Builds the picture address from a fixed base plus the level's server_url field for the
	/// current language, with English as the fallback. Returns an empty string when the level entry
	/// is null.
	/// </summary>
	private string servet_loc_url(){
		string url = "https://game-host.example/hotcould/level_img/";
		if (statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] == null) {
			return string.Empty;
		}
		if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("English")) {
			return url+statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["server_url_English"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("French")) {
			return url+statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["server_url_French"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("German")) {
			return url+statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["server_url_German"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Spanish")) {
			return url+statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["server_url_Spanish"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Italian")) {
			return url+statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["server_url_Italian"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Dutch")) {
			return url+statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["server_url_Dutch"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Russia")) {
			return url+statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["server_url_Russia"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Portuguese")) {
			return url+statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["server_url_Portugues"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Danish")) {
			return url+statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["server_url_Danish"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Hungarian")) {
			return url+statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["server_url_Hungarian"].str;
		} else {
			return url+statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["server_url_English"].str;
		}
	}
	/// <summary>
	/// Returns the level's adress field for the current language, using the same selection and
	/// fallback as zagadka.
	/// </summary>
	private string utl_loc(){
		if (statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] == null) {
			return string.Empty;
		}
		if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("English")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["adress_English"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("French")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["adress_French"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("German")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["adress_German"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Spanish")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["adress_Spanish"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Italian")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["adress_Italian"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Dutch")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["adress_Dutch"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Russia")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["adress_Russia"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Portuguese")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["adress_Portuguese"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Danish")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["adress_Danish"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Hungarian")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["adress_Hungarian"].str;
		} else {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["adress_English"].str;
		}
	}
	/// <summary>
	/// Returns the level's answer text for the current language, with the same fallback. winPlaha
	/// treats an empty result as having no answer.
	/// </summary>
	private string otvet_loc(){
		if (statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] == null) {
			return string.Empty;
		}
		if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("English")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["otvet_English"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("French")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["otvet_French"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("German")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["otvet_German"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Spanish")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["otvet_Spanish"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Italian")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["otvet_Italian"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Dutch")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["otvet_Dutch"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Russia")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["otvet_Russia"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Portuguese")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["otvet_Portuguese"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Danish")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["otvet_Danish"].str;
		} else if (I2.Loc.LocalizationManager.CurrentLanguage.Equals ("Hungarian")) {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["otvet_Hungarian"].str;
		} else {
			return statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["otvet_English"].str;
		}
	}
	/// <summary>
	/// Shows the finish scene once; further calls do nothing while it exists. It also clears the
	/// riddle text and refreshes the coin and flag counters.
	/// </summary>
	private void finish_f(){
		if (finish == null) { 
			Resources.UnloadUnusedAssets();
			transform.parent.Find ("zagadka_text").gameObject.GetComponent<tk2dTextMesh> ().text = string.Empty;
			GameObject prefab= Resources.Load ("finishScena", typeof(GameObject)) as GameObject;
			finish = Instantiate (prefab, new Vector3 (-249.0f, -44.0f, -123.0f), Quaternion.identity) as GameObject;
			finish.name="finish";
			transform.parent.Find("money_mc/TextMesh").GetComponent<tk2dTextMesh>().text =statics.userInfo.money.ToString();
			transform.parent.Find("flag_mc/TextMesh").GetComponent<tk2dTextMesh>().text =statics.userInfo.flag.ToString();
		}
	}
	/// <summary>
	/// Fetches the pack of level entries for floor(level / 30), so level 60 loads pack 2, and
	/// replaces dataLevel with it. On success, LevelNEW(true) runs so the download is not repeated.
	/// On failure, the finish scene is shown.
	/// </summary>
	IEnumerator DownloadAndCache()
	{	
		WWWForm form = new WWWForm ();
		form.AddField("do","ini");
		WWW www = new WWW ("http://game-host.example/hotcould/php/levels/android/level"+System.Math.Floor (statics.userInfo.level / 30f)+".php",form);
		yield return www;
		if (!string.IsNullOrEmpty (www.error)) {
			finish_f();
			Debug.Log ("www.error "+www.error.ToString());
		} else {
			statics.userOptions.dataLevel =null;
			statics.userOptions.dataLevel = new JSONObject (www.text);
			LevelNEW (true);
		}
	}
	/// <summary>
	/// Builds the current level. The cases run in order: the final level shows the finish screen; a
	/// multiple of 30 not yet downloaded starts DownloadAndCache and comes back later with cached
	/// set to true; any other level not divisible by sunduk_level gets a picture; the rest get a
	/// chest. The tutorial checks and the level 72 window are checked after whichever case ran.
	/// StopCoroutine by name works because the progress bar is always started by name.
	/// </summary>
	private void LevelNEW(bool cached=false){
		StopCoroutine ("MoveProgressBar");
		Resources.UnloadUnusedAssets();
		transform.parent.Find("zagl_kub").gameObject.SetActive(false);
		pobeda_in_level = false;
		count_mimo_in_level_for_help_kunik = 0;
		isAim = false;
		if (statics.userOptions.finishlevel == statics.userInfo.level) {
			finish_f ();
		} else if (statics.userInfo.level % 30==0 && cached==false) {
			StartCoroutine (DownloadAndCache());
		} else if ((statics.userInfo.level % sunduk_level) != 0) {
			
			holst.GetComponent<Renderer>().material.mainTexture = null; //Изначально ничего не отображаем
			holst.GetComponent<Renderer>().material.mainTexture = _textureLoading; // Установим предзагруженны пиксели
			transform.parent.Find ("krabBablImg").gameObject.SetActive (false);
			transform.parent.Find ("krabBablText").gameObject.SetActive (false);
			transform.parent.Find ("zagadka_text").gameObject.GetComponent<tk2dTextMesh> ().text = zagadka ().Replace ("\\\"", "\"").Replace("`","'");
			transform.parent.Find("money_mc/TextMesh").GetComponent<tk2dTextMesh>().text =statics.userInfo.money.ToString();
			transform.parent.Find("flag_mc/TextMesh").GetComponent<tk2dTextMesh>().text =statics.userInfo.flag.ToString();
			// Starts the picture download; requestHandler replaces the placeholder with the image
			// when it arrives.
			WWW wwwLoader = new WWW (servet_loc_url()); 
			StartCoroutine (requestHandler (wwwLoader));
			// Each "arr" entry is an [x, y] pair of strings. X is scaled by 1.02811*2.78125, and y
			// by 2.860606 and negated, before the collider offset (-712.4, 472) shifts the path.
			// Example: [100, 50] becomes about (285.94, -143.03).
			Vector2 [] points=new Vector2[statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["arr"].Count];
			for(int ii=0; ii < statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["arr"].Count; ii++){
				points[ii]=new Vector2(float.Parse (statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["arr"] [ii] [0].str) * 1.02811f * 2.78125f , float.Parse (statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["arr"] [ii] [1].str) * 2.860606f * (-1));
			}
			PolygonCollider2D _PolygonCollider2D = holst.GetComponent<PolygonCollider2D>();
			_PolygonCollider2D.SetPath(0,points);
			_PolygonCollider2D.offset=new Vector2(-712.4f,472f);
			krab.Stop();
			krab.SetFrame (2);
			// The bar starts at a value of 0.4, so it aims at 0.6.
			progressBarValu = 0.4f;
			// StartCoroutine runs MoveProgressBar up to its first yield right away. That first
			// step uses smoothTime 0.007 and moves almost straight to the target; every later
			// frame uses 1.7 and moves slowly.
			smoothTime=0.007f;
			StartCoroutine ("MoveProgressBar");
			smoothTime=1.7f;
			// Hides the overlay sprite by making it fully transparent.
			transform.parent.Find ("holst_collaider").GetComponent<tk2dBaseSprite>().color=new Color(1,1,1,0);
			// mapflag holds "x,y" pairs separated by ';'. Each saved flag is replayed muted
			// through upal_flag, with 1000 subtracted from y before the call.
			if (!statics.userInfo.mapflag.Equals (string.Empty)) {
				
				string[] strr = statics.userInfo.mapflag.Split (";" [0]);
				for(int ii=0; ii < strr.Length; ii ++){
					string[] strxy = strr [ii].Split ("," [0]);
					upal_flag (float.Parse (strxy [0]), float.Parse (strxy [1]) - 1000f, true);
				}
			}
			// Restores the hint flags saved by the server at their stored local positions and sets
			// the same kubik lock that kubikBT sets.
			holstGameObject.kubik_scale();
			if (!statics.userInfo.kubmap.Equals (string.Empty)) {
				
				transform.parent.Find("zagl_kub").gameObject.SetActive(true);
				is_kubik_na_scene=true;
				
				string[] strr = statics.userInfo.kubmap.Split (";" [0]);
				for(int ii=0; ii < strr.Length; ii ++){
					string[] strxy = strr [ii].Split ("," [0]);
					float cordX=float.Parse (strxy [0]);
					float cordY=float.Parse (strxy [1]);
					// Each saved kubik flag is built the same way help_flag builds its flags, but
					// placed at the stored coordinates without help_flag's shift.
					_flags_centr = Instantiate (Resources.Load("mega_flag_boutton",typeof(GameObject)),new Vector3(0, 0 , 0),Quaternion.identity) as GameObject;
					_flags_centr.name="kubik_flag";
					_flags_centr.layer=8;
					_flags_centr.transform.parent=transform.parent.Find("ParentObject/FlagObject").GetComponent<Transform>();
					_flags_centr.transform.localPosition=new Vector3(cordX, cordY  , -6.0F);
					_flags_centr.gameObject.transform.Find("core").GetComponent<one_flag>().targetPosY=_flags_centr.transform.localPosition.y;
					_flags_centr.gameObject.transform.Find("core").GetComponent<one_flag>().targetPosX=_flags_centr.transform.localPosition.x;
					_flags_centr.gameObject.transform.Find("core").GetComponent<one_flag>().scaleY=_flags_centr.transform.localScale.y;
					kubik_flags.Add(_flags_centr);
				}
				Aim.SetActive(false);
				transform.parent.Find ("ButtonOK").gameObject.SetActive (false);
			}
			// Input unlocks here; the tutorial checks below may lock it again.
			holstGameObject.is_blochim_vse = false;
			// The send-pins window takes precedence over an ad on the same level. It needs
			// action_send_pins and a non-empty idParent, and it clears action_send_pins. An ad
			// plays only when Unity Ads reports ready, and any exception is logged so the level
			// setup continues.
			if (statics.userInfo.action_send_pins && (statics.userInfo.level % statics.userInfo.multiplicity == 0 && !statics.userInfo.idParent.Equals (string.Empty))) {
				_crossAndSoc.sendPinsWind ();
				statics.userInfo.action_send_pins = false;
			} else if (statics.userInfo.level % statics.userInfo.multiplicity_ads == 0 && statics.userInfo.add_ads) {
				try{
				if (Advertisement.IsReady ()) {
					Advertisement.Show ();
				}
				}catch(System.Exception){
					Debug.Log ("Advertisement IsReady ");
				}
			}
		} else {
			// Chest level: no picture or collider is set up. The crab bubble shows the bonus text
			// in orange, input stays locked and the chest object is added.
			Aim.SetActive(false);
			transform.parent.Find ("ButtonOK").gameObject.SetActive (false);
			transform.parent.Find("money_mc/TextMesh").GetComponent<tk2dTextMesh>().text =statics.userInfo.money.ToString();
			transform.parent.Find("flag_mc/TextMesh").GetComponent<tk2dTextMesh>().text =statics.userInfo.flag.ToString();
			krab.Stop();
			krab.SetFrame (2);
			progressBarValu = 0.4f;
			smoothTime=0.007f;
			StartCoroutine ("MoveProgressBar");
			smoothTime=1.7f;
			holstGameObject.is_blochim_vse = true;
			transform.parent.Find ("krabBablImg").gameObject.SetActive (true);
			transform.parent.Find ("krabBablText").gameObject.SetActive (true);
			transform.parent.Find ("krabBablText").GetComponent<tk2dTextMesh>().text =GetComponent<I2.Loc.KrabText>().getTextBablKrabBonus();
			transform.parent.Find ("zagadka_text").GetComponent<tk2dTextMesh> ().text = GetComponent<I2.Loc.KrabText>().getTextBablKrabBonusTitlle();
			Color Colors;
			Colors = new Color();
			Colors.r=1;
			Colors.g = 96/255f;
			Colors.b=0;
			Colors.a=1;
			transform.parent.Find ("krabBablText").GetComponent<tk2dTextMesh>().color = Colors;
			addSunduk();
		}
		// Tutorial windows for levels 1 and 17 on every device, and for levels 10 and 14 except on
		// WEB, lock input. Level 72 opens the CoolGame window, which removeCoolGame closes.
		if (statics.userInfo.level == 1) {
			core.addHelpInGame (1);
			holstGameObject.is_blochim_vse = true;
		} else if(statics.userInfo.level == 10 && !statics.userOptions.DEVISE.Equals("WEB")){
			core.addHelpInGame (3);
			holstGameObject.is_blochim_vse = true;
		}else if(statics.userInfo.level == 14 && !statics.userOptions.DEVISE.Equals("WEB")){
			core.addHelpInGame (4);
			holstGameObject.is_blochim_vse = true;
		}else if(statics.userInfo.level == 17){
			core.addHelpInGame (5);
			holstGameObject.is_blochim_vse = true;
		}else if(statics.userInfo.level == 72){
			CoolGame=Instantiate (Resources.Load("CoolGame",typeof(GameObject)),new Vector3(0,0,-125) ,Quaternion.identity ) as GameObject;
			CoolGame.name="CoolGame";
		}
	}
	public void removeCoolGame(){
		if (CoolGame != null) {
			Destroy(CoolGame);
			CoolGame=null;
			Resources.UnloadUnusedAssets();
		}
	}
	/// <summary>
	/// Replays the saved flag positions as LevelNEW does, but with sound on.
	/// </summary>
	public void testMapFlag(){
		if (!statics.userInfo.mapflag.Equals (string.Empty)) {
			
			string[] strr = statics.userInfo.mapflag.Split (";" [0]);
			for(int ii=0; ii < strr.Length; ii ++){
				string[] strxy = strr [ii].Split ("," [0]);
				upal_flag (float.Parse (strxy [0]), float.Parse (strxy [1]) - 1000f, false);
			}
		}
	}
	/// <summary>
	/// Runs every frame until stopped by name. SmoothDamp, with unlimited maximum speed and tk2d's
	/// UI delta time, eases the bar toward 1 - progressBarValu.
	/// </summary>
	IEnumerator MoveProgressBar()
	{
		while (true)
		{
			progressBar.Value = Mathf.SmoothDamp(progressBar.Value, 1f - progressBarValu, ref progressBarChaseVelocity, smoothTime, float.PositiveInfinity, tk2dUITime.deltaTime);
			yield return 0;
		}
	}
	/// <summary>
	/// Shows the crab bubble and sets the crab frame and text colour from progressBarValu, in five
	/// bands with upper bounds 0.09, 0.291, 0.391, 0.691 and 0.99; for example, 0.5 gives frame 3
	/// and orange text. At 0.99 or above, the crab keeps frame 4, the bubble is hidden and the
	/// colour stays the default new Color().
	/// </summary>
	public void smena_kraba(){
		transform.parent.Find ("krabBablImg").gameObject.SetActive (true);
		transform.parent.Find ("krabBablText").gameObject.SetActive (true);
		Color Colors;
		Colors = new Color();
		transform.parent.Find ("krabBablText").GetComponent<tk2dTextMesh> ().text = oldKrabText=GetComponent<I2.Loc.KrabText> ().getTextBablKrab (progressBarValu,oldKrabText);
		if (progressBarValu < 0.09f) {
			krab.SetFrame (0);
			Colors.r=30/255f;
			Colors.g = 144/255f;
			Colors.b=191/255f;
			Colors.a=1;
		}else 
		if (progressBarValu < 0.291f) {
			Colors.r=75/255f;
			Colors.g = 120/255f;
			Colors.b=174/255f;
			Colors.a=1;
			krab.SetFrame (1);
		}else 
		if (progressBarValu < 0.391f) {
			Colors.r=1;
			Colors.g = 150/255f;
			Colors.b=0;
			Colors.a=1;
			krab.SetFrame (2);
		} else if (progressBarValu < 0.691f) {
			Colors.r=1;
			Colors.g = 96/255f;
			Colors.b=0;
			Colors.a=1;
			krab.SetFrame (3);
		}else if (progressBarValu < 0.99f) {
			Colors.r=1;
			Colors.g = 59/255f;
			Colors.b=59/255f;
			Colors.a=1;
			krab.SetFrame (4);
		} else {
			krab.SetFrame (4);
			transform.parent.Find ("krabBablText").gameObject.SetActive (false);
			transform.parent.Find ("krabBablImg").gameObject.SetActive (false);
		}
		transform.parent.Find ("krabBablText").GetComponent<tk2dTextMesh> ().color = Colors;
	}

	/// <summary>
	/// Confirm button on touch devices. Spends one flag at the Aim marker, hides the marker and the
	/// OK button, and locks input. With no flags, the shop opens instead.
	/// </summary>
	public void popal_mobile()
	{
		if (proverka_taskaen_scale_kubik ()) {
			if (statics.userInfo.flag >= 1) {
				core.flag_minus (1);
				transform.parent.Find ("flag_mc/TextMesh").GetComponent<tk2dTextMesh> ().text = statics.userInfo.flag.ToString ();
				upal_flag (Aim.GetComponent<Transform>().position.x, Aim.GetComponent<Transform>().position.y, false);
				Aim.SetActive (false);
				transform.parent.Find ("ButtonOK").gameObject.SetActive (false);
				isAim = false;
				// Input stays locked after the drop; within this class, only LevelNEW and
				// help_flag unlock it.
				holstGameObject.is_blochim_vse = true;
			} else {
				addShopInGame ();
			}
		}
	}
	/// <summary>
	/// Tap on the picture at world x, y. On WEB a flag drops at once. Elsewhere, the first tap
	/// shows the Aim marker and the OK button, and each tap moves the marker, whose img_script
	/// receives the new local position as its target.
	/// </summary>
	public void popal(float x, float y)
	{
		if (proverka_taskaen_scale_kubik ()) {
			if (statics.userOptions.DEVISE.Equals ("WEB")) {
				if (statics.userInfo.flag >= 1) {
					core.flag_minus (1);
					transform.parent.Find ("flag_mc/TextMesh").GetComponent<tk2dTextMesh> ().text = statics.userInfo.flag.ToString ();
					upal_flag (x, y, false);
				} else {
					addShopInGame ();
				}
			} else {
				if (!isAim) {
					isAim = true;
					Aim.SetActive (true);
					transform.parent.Find ("ButtonOK").gameObject.SetActive (true);
					Aim.transform.Find ("imgPress").gameObject.SetActive (false);
				}
				Aim.GetComponent<Transform> ().position = new Vector3 (x, y, -12);
				Aim.transform.Find ("img").GetComponent<img_script> ().targetPosY = Aim.GetComponent<Transform> ().localPosition.y;
				Aim.transform.Find ("img").GetComponent<img_script> ().targetPosX = Aim.GetComponent<Transform> ().localPosition.x;
			}
		}
	}
	/// <summary>
	/// Places kubikCount hint flags from arrKubik entries 0 to kubikCount - 1, using the same
	/// scaling as the collider path, then shifts them by (233.9436, 55.83917) into FlagObject's
	/// local space. Each flag's one_flag receives its target position and scale. Afterwards, Aim
	/// and the OK button are hidden and input unlocks.
	/// </summary>
	private void help_flag(){
		for(int ii=0; ii < kubikCount; ii ++){
			float positionX=float.Parse (statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["arrKubik"][ii] [0].str)*1.02811f * 2.78125f; 
			float positionY=float.Parse(statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["arrKubik"][ii] [1].str)*2.860606f;
			
			positionY*=-1;
			_flags_centr = Instantiate (Resources.Load("mega_flag_boutton",typeof(GameObject)),new Vector3(0, 0 , 0),Quaternion.identity) as GameObject;
			_flags_centr.name="kubik_flag";
			_flags_centr.layer=8;
			_flags_centr.transform.parent=transform.parent.Find("ParentObject/FlagObject").GetComponent<Transform>();
			_flags_centr.transform.localPosition=new Vector3((positionX + transform.parent.position.x - 712.4f)+233.9436f, (positionY + transform.parent.position.y + 472f)+55.83917f, -6.0F);
			_flags_centr.gameObject.transform.Find("core").GetComponent<one_flag>().targetPosY=_flags_centr.transform.localPosition.y;
			_flags_centr.gameObject.transform.Find("core").GetComponent<one_flag>().targetPosX=_flags_centr.transform.localPosition.x;
			_flags_centr.gameObject.transform.Find("core").GetComponent<one_flag>().scaleY=_flags_centr.transform.localScale.y;
			kubik_flags.Add(_flags_centr);
		}
		Aim.SetActive(false);
		transform.parent.Find ("ButtonOK").gameObject.SetActive (false);
		holstGameObject.is_blochim_vse = false;
	}
	/// <summary>
	/// Marks the level as won, locks input and opens the level-complete panel after one second.
	/// </summary>
	public void winPush(){
		pobeda_in_level = true;
		holstGameObject.is_blochim_vse = true;
		InvokeRepeating ("winPlaha", 1.0f, 0.0f);
	}
	/// <summary>
	/// Spawns a flag 1000 units above the point and places its Bolvanki child, which holds the
	/// scoring colliders, at the point itself. Passing _sound as true mutes both the flag and this
	/// object's audio; LevelNEW does this when replaying saved flags.
	/// </summary>
	private void upal_flag(float x, float y, bool _sound=false){
		transform.parent.Find ("krabBablImg").gameObject.SetActive (false);
		transform.parent.Find ("krabBablText").gameObject.SetActive (false);
		GameObject _flags = Instantiate (Resources.Load("NewMegaFlaf",typeof(GameObject)),new Vector3(x, y + 1000f, -2.0F),Quaternion.identity) as GameObject;
		_flags.layer=8;
		_flags.gameObject.transform.Find("Bolvanki").GetComponent<Transform>().position=new Vector3(x, y  , 2.0F);
		_flags.name="mega_flag";
		if (_sound) {
			_flags.gameObject.transform.GetComponent<AudioSource> ().mute = true;
			this.gameObject.transform.GetComponent<AudioSource> ().mute = true;
		} else {
			_flags.gameObject.transform.GetComponent<AudioSource> ().mute = false;
			this.gameObject.transform.GetComponent<AudioSource> ().mute = false;
		}
		// The flag is recorded and parented under FlagObject, then its flag component receives its
		// local position as target and its scale.
		all_flags.Add (_flags);
		_flags.transform.parent=transform.parent.Find("ParentObject/FlagObject").GetComponent<Transform>();
		_flags.gameObject.transform.Find("flags_mc").GetComponent<flag>().targetPosX=_flags.transform.localPosition.x;
		_flags.gameObject.transform.Find("flags_mc").GetComponent<flag>().targetPosY=_flags.transform.localPosition.y;
		_flags.gameObject.transform.Find("flags_mc").gameObject.layer=8;
		_flags.gameObject.transform.Find ("flags_mc").GetComponent<flag>().scaleY=_flags.transform.localScale.y;
		// Ring sizes: l is max_dlina as a percentage of 598, and l_dist is that percentage of the
		// distance between the first two children of holst. Rings sector_2 to sector_7 get 10, 40,
		// 70, 80, 100 and 200 times l_dist / 100. Example: max_dlina 299 gives l = 50, and a
		// distance of 10 gives l_dist = 5, so sector_2 has radius 0.5 and sector_7 radius 10.
		float l = ((float.Parse (statics.userOptions.dataLevel [int.Parse ((statics.userInfo.level - (System.Math.Floor (statics.userInfo.level / 30f) * 30) - 1).ToString ())] ["max_dlina"].ToString ()))*100F)/598F;
		Vector3 Tresh1 = transform.parent.Find ("ParentObject/holst").GetChild (0).position;
		Vector3 Tresh2 = transform.parent.Find ("ParentObject/holst").GetChild (1).position;
		float distance = Vector3.Distance (Tresh1, Tresh2);
		float l_dist = ((distance * l)/100F);
		_flags.gameObject.transform.Find ("flags_mc").GetComponent<tk2dSpriteAnimator> ().SetFrame (0);
		// sector_1 is a fixed 0.02 circle at the tap point, and every ring is moved to z = 100.
		_flags.gameObject.transform.Find ("Bolvanki/sector_1").GetComponent<CircleCollider2D> ().radius = 0.02f;
		_flags.gameObject.transform.Find ("Bolvanki/sector_1").GetComponent<CircleCollider2D> ().offset = new Vector3 (0.0F, 0.0F, 100F);
		_flags.gameObject.transform.Find ("Bolvanki/sector_1").GetComponent<CircleCollider2D> ().transform.position = new Vector3 (_flags.gameObject.transform.Find ("Bolvanki/sector_1").GetComponent<CircleCollider2D> ().transform.position.x, _flags.gameObject.transform.Find ("Bolvanki/sector_1").GetComponent<CircleCollider2D> ().transform.position.y, 100F);
		_flags.gameObject.transform.Find ("Bolvanki/sector_2").GetComponent<CircleCollider2D> ().radius = (l_dist/100F)*10F;
		_flags.gameObject.transform.Find ("Bolvanki/sector_2").GetComponent<CircleCollider2D> ().offset = new Vector3 (0.0F, 0.0F, 100F);
		_flags.gameObject.transform.Find ("Bolvanki/sector_2").GetComponent<CircleCollider2D> ().transform.position = new Vector3 (_flags.gameObject.transform.Find ("Bolvanki/sector_2").GetComponent<CircleCollider2D> ().transform.position.x, _flags.gameObject.transform.Find ("Bolvanki/sector_2").GetComponent<CircleCollider2D> ().transform.position.y, 100F);
		_flags.gameObject.transform.Find ("Bolvanki/sector_3").GetComponent<CircleCollider2D> ().radius = (l_dist/100F)*40F;
		_flags.gameObject.transform.Find ("Bolvanki/sector_3").GetComponent<CircleCollider2D> ().offset = new Vector3 (0.0F, 0.0F, 100F);
		_flags.gameObject.transform.Find ("Bolvanki/sector_3").GetComponent<CircleCollider2D> ().transform.position = new Vector3 (_flags.gameObject.transform.Find ("Bolvanki/sector_3").GetComponent<CircleCollider2D> ().transform.position.x, _flags.gameObject.transform.Find ("Bolvanki/sector_3").GetComponent<CircleCollider2D> ().transform.position.y, 100F);

		_flags.gameObject.transform.Find ("Bolvanki/sector_4").GetComponent<CircleCollider2D> ().radius = (l_dist/100F)*70F;
		_flags.gameObject.transform.Find ("Bolvanki/sector_4").GetComponent<CircleCollider2D> ().offset = new Vector3 (0.0F, 0.0F, 100F);
		_flags.gameObject.transform.Find ("Bolvanki/sector_4").GetComponent<CircleCollider2D> ().transform.position = new Vector3 (_flags.gameObject.transform.Find ("Bolvanki/sector_4").GetComponent<CircleCollider2D> ().transform.position.x, _flags.gameObject.transform.Find ("Bolvanki/sector_4").GetComponent<CircleCollider2D> ().transform.position.y, 100F);
		_flags.gameObject.transform.Find ("Bolvanki/sector_5").GetComponent<CircleCollider2D> ().radius = (l_dist/100F)*80F;
		_flags.gameObject.transform.Find ("Bolvanki/sector_5").GetComponent<CircleCollider2D> ().offset = new Vector3 (0.0F, 0.0F, 100F);
		_flags.gameObject.transform.Find ("Bolvanki/sector_5").GetComponent<CircleCollider2D> ().transform.position = new Vector3 (_flags.gameObject.transform.Find ("Bolvanki/sector_5").GetComponent<CircleCollider2D> ().transform.position.x, _flags.gameObject.transform.Find ("Bolvanki/sector_5").GetComponent<CircleCollider2D> ().transform.position.y, 100F);
		_flags.gameObject.transform.Find ("Bolvanki/sector_6").GetComponent<CircleCollider2D> ().radius = (l_dist/100F)*100F;
		_flags.gameObject.transform.Find ("Bolvanki/sector_6").GetComponent<CircleCollider2D> ().offset = new Vector3 (0.0F, 0.0F, 100F);
		_flags.gameObject.transform.Find ("Bolvanki/sector_6").GetComponent<CircleCollider2D> ().transform.position = new Vector3 (_flags.gameObject.transform.Find ("Bolvanki/sector_6").GetComponent<CircleCollider2D> ().transform.position.x, _flags.gameObject.transform.Find ("Bolvanki/sector_6").GetComponent<CircleCollider2D> ().transform.position.y, 100F);
		_flags.gameObject.transform.Find ("Bolvanki/sector_7").GetComponent<CircleCollider2D> ().radius = (l_dist/100F)*200F;
		_flags.gameObject.transform.Find ("Bolvanki/sector_7").GetComponent<CircleCollider2D> ().offset = new Vector3 (0.0F, 0.0F, 100F);
		_flags.gameObject.transform.Find ("Bolvanki/sector_7").GetComponent<CircleCollider2D> ().transform.position = new Vector3 (_flags.gameObject.transform.Find ("Bolvanki/sector_7").GetComponent<CircleCollider2D> ().transform.position.x, _flags.gameObject.transform.Find ("Bolvanki/sector_7").GetComponent<CircleCollider2D> ().transform.position.y, 100F);
		_flags.layer=8;
		// proverka_na_pobedy runs 0.5 s after the drop.
		InvokeRepeating ("proverka_na_pobedy", 0.5f, 0.0f);
	}
	/// <summary>
	/// Counts the drop as a miss unless the level is won, then opens help window 2 for a player
	/// whose helpCount is 1: on levels 2 to 5 after more than two misses, and on level 6 and above
	/// after more than one.
	/// </summary>
	private void proverka_na_pobedy(){
		if (pobeda_in_level==false) {
			count_mimo_in_level_for_help_kunik++;
		}
		//Отслеживаем помощь в уровнях
		if (statics.userInfo.level > 1 && statics.userInfo.level < 6 && statics.userInfo.helpCount==1 && count_mimo_in_level_for_help_kunik >2) {
			core.addHelpInGame(2);
			holstGameObject.is_blochim_vse = true;
		} else if(statics.userInfo.level > 5 && statics.userInfo.helpCount==1 && count_mimo_in_level_for_help_kunik >1){
			core.addHelpInGame(2);
			holstGameObject.is_blochim_vse = true;
		}
	}
	/// <summary>
	/// Waits for the picture download. On success, a 1x1 texture is created and
	/// LoadImageIntoTexture fills it with the downloaded image, replacing the placeholder on the
	/// holst material.
	/// </summary>
	private IEnumerator requestHandler(WWW wArg) {
		yield return wArg; // Wait for download to complete
		if (!string.IsNullOrEmpty (wArg.error)) {
			// The loading picture stays; the level asks again when it is opened next.
			Debug.Log ("www.error "+wArg.error.ToString());
			wArg.Dispose();
			yield break;
		}
		holst.GetComponent<Renderer>().material.mainTexture = null; //Изначально ничего не отображаем
		holst.GetComponent<Renderer>().material.mainTexture=new Texture2D(1, 1, TextureFormat.PVRTC_RGBA4, false);
		wArg.LoadImageIntoTexture(holst.GetComponent<Renderer>().material.mainTexture as Texture2D); // Загружаем PNG картинку в текстуру
		wArg.Dispose(); // Выгружаем ее, так как уже загрузили в переменную texture.
		wArg = null;
		Resources.UnloadUnusedAssets();
	}
}
