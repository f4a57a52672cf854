/*
 * Builds the rating screen. It posts a request for the global top list or the friends list to the
 * server's ini.php, then turns each JSON element of response.topAll into a top_fr_plaha prefab
 * placed under this object. The response handlers record the rows in all_rows and start one
 * load_photo coroutine per row; each coroutine later writes its avatar back into the row by index.
 * Before a reload, top100 and topFR_response stop all coroutines and destroy the rows counted by
 * top_friendsCount.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using Facebook.MiniJSON;
using Facebook.Unity;

public class top_core : MonoBehaviour {

	/// <summary>
	/// Scratch fields reused by the row-building loops: the prefab is loaded again on each pass,
	/// and _level holds the row being filled.
	/// </summary>
	private GameObject prefab;
	private GameObject _level;
	/// <summary>
	/// Row count of the list on screen. The clearing loops destroy exactly this many rows from
	/// all_rows, so it must match that list.
	/// </summary>
	private int top_friendsCount = 0;
	/// <summary>
	/// Holds the rows in rank order. load_photo finds its row here by index after its download
	/// finishes.
	/// </summary>
	private ArrayList all_rows = new ArrayList();

	void Start () {

		// On the WEB device with OK or VK as the social network, three sprites of the first radio
		// button are hidden before the global list loads.
		if (statics.userOptions.DEVISE.Equals ("WEB")) {

			if(statics.userOptions.soc.Equals("OK") || statics.userOptions.soc.Equals("VK")){
				GameObject.Find("/reating/RadioButtonGroup/RadioButton1/RadioBtn/Graphics/BackgroundOut/Sprite2").GetComponent<tk2dSprite>().gameObject.SetActive(false);
				GameObject.Find("/reating/RadioButtonGroup/RadioButton1/RadioBtn/Graphics/BackgroundOver/Sprite").GetComponent<tk2dSprite>().gameObject.SetActive(false);
				GameObject.Find("/reating/RadioButtonGroup/RadioButton1/RadioBtn/Graphics/Check/Sprite").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			}

		}

		StartCoroutine (load ());
	
	}


	/// <summary>
	/// Sets the title and calls bankWaiting, then posts do=top with the user id. The handler runs
	/// on a later frame, once the request completes.
	/// </summary>
	IEnumerator load() {

		GameObject.Find ("/reating/tittle").GetComponent<tk2dTextMesh> ().text = LocalizationManager.GetTermTranslation ("Заголовок ТОП 100");
		statics._crossAndSoc.bankWaiting ();
			
		WWWForm form = new WWWForm();
		form.AddField("do", "top");
		form.AddField("uid", statics.userInfo.id);
		
		WWW www = new WWW(statics.userOptions._url_server+"php/"+statics.userOptions._url_server_vers_php+"/ini.php", form);
		yield return www;
		// On a network error, destroy_miniWindBay pairs with the earlier bankWaiting call, and
		// netFailed receives the same form, URL and nnnn_f as its handler.
		if (!string.IsNullOrEmpty(www.error)) {
			
			statics._crossAndSoc.destroy_miniWindBay ();
			Debug.Log ("qqqqqqqqq 13");
			statics._crossAndSoc.netFailed(form, statics.userOptions._url_server+"php/"+statics.userOptions._url_server_vers_php+"/ini.php", true, nnnn_f);
			
		} else {
			
			nnnn_f(www.text);
			
		}
		
	}

	/// <summary>
	/// Rows are built in array order, so the server's order is the displayed rank, and each row's
	/// position text is i+1.
	/// </summary>
	public void nnnn_f(string www){

		JSONObject js = new JSONObject(www);
		
		top_friendsCount = js["response"]["topAll"].Count;
		
		all_rows = new ArrayList();
		
		statics._crossAndSoc.destroy_miniWindBay ();
		
		for(int i = 0; i < top_friendsCount; i++){
			
			prefab = Resources.Load("top_fr_plaha", typeof(GameObject)) as GameObject;
			
			_level = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);
			
			_level.transform.parent = this.transform;
			
			// Rows sit 132 units apart, from y = 340 downward: rank 1 at 340, rank 2 at 208, rank
			// 4 at 340-396 = -56.
			_level.transform.localPosition = new Vector3(0,340 - (i * 132),0);
			
			_level.transform.Find("positionTX").GetComponent<tk2dTextMesh>().text = (i+1).ToString();
			
			// ToString gives the name node's JSON text, and MiniJSON's Deserialize turns it back
			// into a plain string, decoding any escapes. The level on the next line is shown as
			// its raw ToString.
			_level.transform.Find("nameTX").GetComponent<tk2dTextMesh>().text = Json.Deserialize(js["response"]["topAll"][i]["name"].ToString() ).ToString();
			
			_level.transform.Find("levelTX").GetComponent<tk2dTextMesh>().text = js["response"]["topAll"][i]["level"].ToString();
			
			// The index in all_rows equals i, and load_photo uses that index to find this row's
			// avatar.
			all_rows.Add(_level);
			
			// Each avatar downloads in its own coroutine, so rows appear at once and the pictures
			// fill in later.
			StartCoroutine(load_photo(i,js["response"]["topAll"][i]["photo"].str));
			
			// Ranks 1 to 3 always show badges for_reat_1 to for_reat_3, so the for_reat_you marker
			// can only appear from rank 4 on.
			if(i == 0){
				
				_level.transform.Find("for_reat_you").gameObject.SetActive(false);
				_level.transform.Find("for_reat_4").gameObject.SetActive(false);
				_level.transform.Find("for_reat_3").gameObject.SetActive(false);
				_level.transform.Find("for_reat_2").gameObject.SetActive(false);
				_level.transform.Find("for_reat_1").gameObject.SetActive(true);
				
				
			}else if(i == 1){
				
				_level.transform.Find("for_reat_you").gameObject.SetActive(false);
				_level.transform.Find("for_reat_4").gameObject.SetActive(false);
				_level.transform.Find("for_reat_3").gameObject.SetActive(false);
				_level.transform.Find("for_reat_2").gameObject.SetActive(true);
				_level.transform.Find("for_reat_1").gameObject.SetActive(false);
				
				
			}else if(i == 2){
				
				_level.transform.Find("for_reat_you").gameObject.SetActive(false);
				_level.transform.Find("for_reat_4").gameObject.SetActive(false);
				_level.transform.Find("for_reat_3").gameObject.SetActive(true);
				_level.transform.Find("for_reat_2").gameObject.SetActive(false);
				_level.transform.Find("for_reat_1").gameObject.SetActive(false);
				
				
			}else{
				
				// The uid field is parsed as a boolean here. It must read true or false in any
				// letter case; otherwise bool.Parse throws and the remaining rows are not built.
				// True shows for_reat_you, false shows for_reat_4.
				bool isYou = bool.Parse(js["response"]["topAll"][i]["uid"].ToString());
				
				if(isYou){
					
					_level.transform.Find("for_reat_you").gameObject.SetActive(true);
					_level.transform.Find("for_reat_4").gameObject.SetActive(false);
					_level.transform.Find("for_reat_3").gameObject.SetActive(false);
					_level.transform.Find("for_reat_2").gameObject.SetActive(false);
					_level.transform.Find("for_reat_1").gameObject.SetActive(false);
					
				}else{
					
					_level.transform.Find("for_reat_you").gameObject.SetActive(false);
					_level.transform.Find("for_reat_4").gameObject.SetActive(true);
					_level.transform.Find("for_reat_3").gameObject.SetActive(false);
					_level.transform.Find("for_reat_2").gameObject.SetActive(false);
					_level.transform.Find("for_reat_1").gameObject.SetActive(false);
					
				}
				
			}
			
		}
		
		// The scroll length is the total row height minus the first row's 340 offset: 100 rows
		// give 132*100-340 = 12860.
		transform.parent.GetComponent<tk2dUIScrollableArea>().ContentLength = 132*top_friendsCount-340;

	}

	/// <summary>
	/// Follows the same flow as load, for friends: it uses another title term, posts do=topFR with
	/// fr_str_uid as well, and looks up crossAndSoc under /CrossAndSoc.
	/// </summary>
	IEnumerator loadFR() {
		
		GameObject.Find ("/reating/tittle").GetComponent<tk2dTextMesh> ().text = LocalizationManager.GetTermTranslation ("Заголовок ТОП друзей");
		GameObject.Find ("/CrossAndSoc").GetComponent<crossAndSoc>().bankWaiting ();
		
		WWWForm form = new WWWForm();
		form.AddField("do", "topFR");
		form.AddField("uid", statics.userInfo.id);
		form.AddField("uidFR", statics.userInfo.fr_str_uid);
		
		WWW www = new WWW(statics.userOptions._url_server+"php/"+statics.userOptions._url_server_vers_php+"/ini.php", form);
		yield return www;
		
		if (!string.IsNullOrEmpty(www.error)) {
			
			statics._crossAndSoc.destroy_miniWindBay ();
			Debug.Log ("qqqqqqqqq 14");
			statics._crossAndSoc.netFailed(form, statics.userOptions._url_server+"php/"+statics.userOptions._url_server_vers_php+"/ini.php", true, nnn_f);
			
		} else {
			
			nnn_f(www.text);
			
		}
		
	}

	/// <summary>
	/// Builds rows exactly as nnnn_f does, so any change to layout or badges must be made in both.
	/// </summary>
	public void nnn_f(string www){

		JSONObject js = new JSONObject(www);
		
		top_friendsCount = js["response"]["topAll"].Count;
		
		all_rows = new ArrayList();

		statics._crossAndSoc.destroy_miniWindBay ();

		for(int i = 0; i < top_friendsCount; i++){
			
			prefab = Resources.Load("top_fr_plaha", typeof(GameObject)) as GameObject;
			
			_level = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);

			_level.transform.parent = this.transform;
			
			_level.transform.localPosition = new Vector3(0,340 - (i * 132),0);

			_level.transform.Find("positionTX").GetComponent<tk2dTextMesh>().text = (i+1).ToString();

			_level.transform.Find("nameTX").GetComponent<tk2dTextMesh>().text = Json.Deserialize(js["response"]["topAll"][i]["name"].ToString() ).ToString();

			_level.transform.Find("levelTX").GetComponent<tk2dTextMesh>().text = js["response"]["topAll"][i]["level"].ToString();
			
			all_rows.Add(_level);

			StartCoroutine(load_photo(i,js["response"]["topAll"][i]["photo"].str));
			
			if(i == 0){

				_level.transform.Find("for_reat_you").gameObject.SetActive(false);
				_level.transform.Find("for_reat_4").gameObject.SetActive(false);
				_level.transform.Find("for_reat_3").gameObject.SetActive(false);
				_level.transform.Find("for_reat_2").gameObject.SetActive(false);
				_level.transform.Find("for_reat_1").gameObject.SetActive(true);


			}else if(i == 1){
				
				_level.transform.Find("for_reat_you").gameObject.SetActive(false);
				_level.transform.Find("for_reat_4").gameObject.SetActive(false);
				_level.transform.Find("for_reat_3").gameObject.SetActive(false);
				_level.transform.Find("for_reat_2").gameObject.SetActive(true);
				_level.transform.Find("for_reat_1").gameObject.SetActive(false);


			}else if(i == 2){
				
				_level.transform.Find("for_reat_you").gameObject.SetActive(false);
				_level.transform.Find("for_reat_4").gameObject.SetActive(false);
				_level.transform.Find("for_reat_3").gameObject.SetActive(true);
				_level.transform.Find("for_reat_2").gameObject.SetActive(false);
				_level.transform.Find("for_reat_1").gameObject.SetActive(false);


			}else{
				
				bool isYou = bool.Parse(js["response"]["topAll"][i]["uid"].ToString());
				
				if(isYou){
					
					_level.transform.Find("for_reat_you").gameObject.SetActive(true);
					_level.transform.Find("for_reat_4").gameObject.SetActive(false);
					_level.transform.Find("for_reat_3").gameObject.SetActive(false);
					_level.transform.Find("for_reat_2").gameObject.SetActive(false);
					_level.transform.Find("for_reat_1").gameObject.SetActive(false);

				}else{
					
					_level.transform.Find("for_reat_you").gameObject.SetActive(false);
					_level.transform.Find("for_reat_4").gameObject.SetActive(true);
					_level.transform.Find("for_reat_3").gameObject.SetActive(false);
					_level.transform.Find("for_reat_2").gameObject.SetActive(false);
					_level.transform.Find("for_reat_1").gameObject.SetActive(false);

				}
				
			}
			
		}
		
		transform.parent.GetComponent<tk2dUIScrollableArea>().ContentLength = 132*top_friendsCount-340;

	}
	
	/// <summary>
	/// Removes the current rows and reloads the global list. all_rows stays null until the
	/// response builds a new one; the rows' avatar loads stop with them.
	/// </summary>
	public void top100() {
		
		Debug.Log ("top100");
		
		// Stopping coroutines first halts pending avatar loads, which would otherwise index into
		// all_rows after it is set to null. It also halts any request still waiting, so its
		// response cannot add rows to the new list.
		StopAllCoroutines ();
		for(int i = 0; i < top_friendsCount; i++)
		{
			if(all_rows[i] as GameObject != null)
				Destroy(all_rows[i] as GameObject);
		}
		
		top_friendsCount = 0;
		all_rows = null;

		StartCoroutine (load ());

	}
	
	/// <summary>
	/// Asks apiScript on /mainCore to run takeParentNew, which answers through topFR_response; the
	/// screen stays as it is until then.
	/// </summary>
	public void topFR() {

		GameObject.Find("/mainCore").GetComponent<apiScript>().takeParentNew(topFR_response);
		
	}

	/// <summary>
	/// Only a true result replaces the list with the friends list and calls
	/// visible_button_loggin(true); on false the current rows stay.
	/// </summary>
	private void topFR_response(bool resp){
		
		if (resp) {
			
			Debug.Log ("===== User login");
			
			StopAllCoroutines ();
			for(int i = 0; i < top_friendsCount; i++)
			{
				if(all_rows[i] as GameObject != null)
					Destroy(all_rows[i] as GameObject);
			}

			top_friendsCount = 0;
			all_rows = null;

			StartCoroutine (loadFR ());
			
			GameObject.Find("/mainCore").GetComponent<statics>().visible_button_loggin(true);
		}
		
	}
	
	public void exit() {

		statics._crossAndSoc.destroy_reat ();

	}
	
	/// <summary>
	/// Loads an avatar into row i. A URL with a "gif" segment is replaced by the stub image, and a
	/// failed load starts over once with the stub URL.
	/// </summary>
	IEnumerator load_photo(int i, string foto) {
		
		// The URL is split on dots, and only a segment exactly equal to gif counts. A path ending
		// in .gif gets the stub, while .gif?s=50 gives the segment gif?s=50 and is downloaded as
		// written.
		string[] arr = foto.Split ('.');
		
		bool notGif = true;
		for (int j = 0; j < arr.Length; j++) {
			if (arr [j].Equals ("gif")) {
				notGif = false;
				break;
			}
		}
		
		WWW www;
		
		if (notGif) {
			
			// Backslashes are removed, so a JSON-escaped \/ becomes /.
			www = new WWW (foto.Replace("\\",string.Empty));
			
		} else {
			
			www = new WWW ("https://avatars.example/ok/stub_50x50.jpg");
			
		}
		
		yield return www;
		
		if (!string.IsNullOrEmpty(www.error)) {
			
			Debug.Log ("t "+www.error);
		
			// No retry is made when the failing URL is already the stub, so a failing stub ends
			// after one extra attempt instead of looping.
			if (!foto.Equals ("https://avatars.example/ok/stub_50x50.jpg"))
				StartCoroutine(load_photo(i,"https://avatars.example/ok/stub_50x50.jpg"));
			
		}else{
			
			(all_rows[i] as GameObject).transform.Find("ava").GetComponent<Renderer>().material.mainTexture = new Texture2D(1,1, TextureFormat.PVRTC_RGBA4, false);
			
			// A new 1x1 texture is first set on the row's ava renderer; LoadImageIntoTexture then
			// fills it with the image, replacing its size and format.
			www.LoadImageIntoTexture((all_rows[i] as GameObject).transform.Find("ava").GetComponent<Renderer>().material.mainTexture as Texture2D);
			
			www.Dispose();
			www = null;
			
		}
		
	}

}
