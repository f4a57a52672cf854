/*
 * Builds a scrollable two-column list of friend rows from statics.userInfo.all_friends, loading
 * each row's photo from its URL, and sends a request to the friends the player ticks. The list is
 * built by Start and rebuilt by search_fr, and both keep the rows in all_rows so that load_photo,
 * check_all and send_post_fb can reach them by index. Sending runs as a callback chain:
 * send_post_fb fills strASK, then apiScript.takeParentNew calls next_f, then ask_frends calls
 * responseASK, then send_parent posts to the game server and closes the window through exit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
	public class ask_pins : MonoBehaviour {
		GameObject _level;

		string[] strASK;
		bool chekAll;
		GameObject Galka;

		int top_friendsCount = 100;

		ArrayList all_rows = new ArrayList();

		void Start () {
			all_rows = new ArrayList();

			// all_friends is a rectangular array read at columns 0 to 2 (id, name, photo URL), so
			// its total Length divided by 3 gives the row count; for example, 30 elements give 10
			// friends.
			top_friendsCount = statics.userInfo.all_friends.Length / 3;
			print(top_friendsCount + " top_friendsCount");
			int all_count = 0;
			for(int i = 0; i < top_friendsCount; i++) {
				// Friends whose photo field is the literal text "null" get no row, so all_count
				// counts only shown rows and can trail i.
				if(statics.userInfo.all_friends[i, 2] != "null") {
					GameObject res = Resources.Load("send_fr_plaha",typeof(GameObject)) as GameObject;
					_level = Instantiate(res, Vector3.zero, Quaternion.identity) as GameObject;
					_level.transform.parent = this.transform;
					_level.name = statics.userInfo.all_friends[i,0];

					if(all_count % 2 == 0) {
						_level.transform.localPosition = new Vector3(-120, 277 - 132 * (all_count / 2), 0);
					} else {
						_level.transform.localPosition = new Vector3(355, 277 - 132 * ((all_count - 1) / 2), 0);
					}

					_level.transform.Find("nameTX").GetComponent<tk2dTextMesh>().text = statics.userInfo.all_friends[i,1];
					all_rows.Add(_level);
					// all_count is passed after the Add, so it is this row's index in all_rows
					// when the coroutine reads it.
					StartCoroutine(load_photo(all_count, statics.userInfo.all_friends[i,2]));
					all_count++;
				}
			}
			// The tick mark starts hidden to match chekAll, which starts false.
			Galka = GameObject.Find("askPins/Check_all/Galka").gameObject;
			Galka.SetActive(false);

			// The scroll length is derived from the lines of two that all_count fills; for example,
			// 9 or 10 rows give 132*5-217 = 443. search_fr does not recompute it.
			this.transform.parent.GetComponent<tk2dUIScrollableArea>().ContentLength = 132 * ((all_count + 1) / 2) - 217;
		}
		/// <summary>
		/// Destroys every current row and rebuilds the list with only the friends whose name
		/// contains the search text, compared in lower case. Because an empty search text is
		/// contained in every name, it brings back the full list.
		/// </summary>
		public void search_fr() {
			for(int i = 0; i < all_rows.Count; i++) {
				if((all_rows[i] as GameObject) != null) {
					Destroy(all_rows[i] as GameObject);
				}
			}
			all_rows = null;

			int all_count = 0;
			all_rows = new ArrayList();

			for(int i = 0; i < top_friendsCount; i++) {
				if(statics.userInfo.all_friends[i,1].ToLower().Contains(GameObject.Find("askPins/search/coresearch/inputtext").GetComponent<tk2dTextMesh>().text.ToLower()) && statics.userInfo.all_friends[i, 2] != "null") {
					GameObject res = Resources.Load("send_fr_plaha",typeof(GameObject)) as GameObject;
					_level = Instantiate(res, Vector3.zero, Quaternion.identity) as GameObject;
					_level.transform.parent = this.transform;
					_level.name = statics.userInfo.all_friends[i,0];
					
					
					if(all_count % 2 == 0) {
						_level.transform.localPosition = new Vector3(-120, 277 - 132 * (all_count / 2), 0);
					} else {
						_level.transform.localPosition = new Vector3(355, 277 - 132 * ((all_count - 1) / 2), 0);
					}
					
					_level.transform.Find("nameTX").GetComponent<tk2dTextMesh>().text = statics.userInfo.all_friends[i,1];
					all_rows.Add(_level);
					StartCoroutine(load_photo(all_count, statics.userInfo.all_friends[i,2]));
					all_count++;
				}
			}
		}
		
		/// <summary>
		/// Parameter i indexes all_rows as it was when the coroutine started, and the row is taken
		/// then. A search that runs meanwhile replaces the list, so the try/catch absorbs a row that
		/// is gone.
		/// </summary>
		IEnumerator load_photo(int i, string foto) {
			// The download starts here, and the row is looked up before the first yield.
			WWW www = new WWW(foto);
			GameObject row = all_rows[i] as GameObject;
			
			yield return www;
			if (!string.IsNullOrEmpty(www.error)) {
				Debug.Log(www.error);
				www.Dispose();
			} else {
				try {
					// A 1x1 texture is set as the target, and LoadImageIntoTexture then resizes it
					// and fills it with the downloaded image.
					row.transform.Find("ava").GetComponent<Renderer>().material.mainTexture = new Texture2D(1, 1, TextureFormat.PVRTC_RGBA4, false);
					www.LoadImageIntoTexture(row.transform.Find("ava").GetComponent<Renderer>().material.mainTexture as Texture2D);
					www.Dispose();www = null;
				} catch {
					Debug.Log(" ask pins catch ");
				}
			}
		}
		
		
		public void exit() {

			statics._crossAndSoc.destroy_askPinsWind();
		}
		
		/// <summary>
		/// Two passes over the rows: the first counts ticked checkboxes to size strASK, the second
		/// copies each ticked row's name, which is the friend id from column 0.
		/// </summary>
		public void send_post_fb() {
			
			
			int cout_ids = 0;
			//  подсчет количества выбранных галочек

			for(int i = 0; i < all_rows.Count; i++) {
				if((all_rows[i] as GameObject).transform.Find("CheckboxControl").GetComponent<tk2dUIToggleControl>().IsOn == true) {
					cout_ids++;
				}
			}
			strASK = new string[cout_ids];
			
			cout_ids = 0;

			for(int i = 0; i < all_rows.Count; i++) {
				if((all_rows[i] as GameObject).transform.Find("CheckboxControl").GetComponent<tk2dUIToggleControl>().IsOn == true) {
					strASK.SetValue((all_rows[i] as GameObject).name, cout_ids);
					cout_ids++;
				}
			}
			// On WEB, takeParentNew calls next_f(true) before it returns, so the whole chain can
			// start inside this call.
			GameObject.Find("/mainCore").GetComponent<apiScript>().takeParentNew(next_f);
		}

		void next_f(bool resp) {
			if( resp ) {	
				// The ticked ids go as the array argument, and the string form of the ids is left
				// empty.
				GameObject.Find("/mainCore").GetComponent<apiScript>().ask_frends(responseASK, LocalizationManager.GetTermTranslation("АПИ текст для спросить флажки"), "", strASK);
			}
		}

		/// <summary>
		/// A failed social request closes the window at once; on success, the returned string is
		/// forwarded to the server as "uids".
		/// </summary>
		void responseASK(bool resp, string str) {
			if( resp ) {	
				StartCoroutine(send_parent(str));
			} else {
				this.exit();
			}
		}

		IEnumerator send_parent(string uids) {
			WWWForm form = new WWWForm();
			
			form.AddField("do", "ask_pins");
			// The request is sent under the parent id unless idParent equals the empty string, in
			// which case the player's own id is used.
			if(statics.userInfo.idParent == string.Empty) {
				form.AddField("uid", statics.userInfo.id);
			} else {
				form.AddField("uid", statics.userInfo.idParent);
			}
			form.AddField("uids", uids);
			
			form.AddField("name", statics.userInfo.first_name);
			form.AddField("photo", statics.userInfo.picture);
			
			WWW www = new WWW(statics.userOptions._url_server + "php/" + statics.userOptions._url_server_vers_php + "/ini.php", form);
			
			yield return www;
			// The response body is never read, and the window closes whatever the server answered.
			www.Dispose();
			this.exit();
		}
		/// <summary>
		/// Flips chekAll and the tick mark, then sets every row's checkbox to the new state,
		/// touching only those that differ.
		/// </summary>
		public void check_all() {
			if (!chekAll) {
				Galka.SetActive(true);
				chekAll = true;
				for (int i = 0; i < all_rows.Count; i++) {
					if ((all_rows[i] as GameObject).transform.Find ("CheckboxControl").GetComponent<tk2dUIToggleControl>().IsOn == false) {
						(all_rows[i] as GameObject).transform.Find ("CheckboxControl").GetComponent<tk2dUIToggleControl>().IsOn = true;
					}
				}
			} else {
				Galka.SetActive(false);
				chekAll = false;
				for (int i = 0; i < all_rows.Count; i++) {
					if ((all_rows[i] as GameObject).transform.Find ("CheckboxControl").GetComponent<tk2dUIToggleControl>().IsOn == true) {
						(all_rows[i] as GameObject).transform.Find ("CheckboxControl").GetComponent<tk2dUIToggleControl>().IsOn = false;
					}
				}
			}
		}
	}
}
