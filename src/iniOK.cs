/*
 * Drives the game's social startup, friend requests, payments and price labels through the
 * Odnoklassniki web-player API base class, whose API and JavaScript replies come back through two
 * overridden callbacks. StartApi begins a chain of API calls advanced by countApiOk: current user,
 * friends who use the app, all friends, then user details in batches of 100 until countApiFrends
 * reaches zero, filling statics.userInfo as it goes. When the chain ends, response_soc becomes
 * true and both the start callback and any parent callback from SetParent are called. The
 * notification, invite and payment dialogs store the caller's callback. JSMethodCallback chooses
 * which callback to call by the reply's method name and, for notifications, by show_id.
 */
using System.Collections.Generic;
using System.Collections;
using Facebook.MiniJSON;
using UnityEngine;
using System;

public class iniOK : OdnoklassnikiWebplayerAPI {

	private bool response_soc;
	/// <summary>
	/// Uids of friends who do not use the app, keyed by consecutive ints from 0 and collected when
	/// the full friend list arrives.
	/// </summary>
	private Hashtable array_null=new Hashtable();
	/// <summary>
	/// Uids of the current detail batch, keyed by consecutive ints from 0; rebuilt for each batch.
	/// </summary>
	private Hashtable array_null_for_all_data=new Hashtable();

	private int countErrorInitSoc;
	private int countErrorServer;

	private string buy_id;
	/// <summary>
	/// Step of the startup chain: 0 user, 1 app friends, 2 all friends, 3 detail batches.
	/// </summary>
	private int countApiOk;
	/// <summary>
	/// Detail batches still to receive; a float because it is set from Mathf.Ceil.
	/// </summary>
	private float countApiFrends;
	/// <summary>
	/// Row index where the next detail batch starts; grows by 100 per batch.
	/// </summary>
	private int countApiFrendsForCikl;

	private apiScript.delegate_send_frends _delegate_send_frends;
	private apiScript.delegate_invaite_frends _delegate_invaite_frends;
	private apiScript.delegate_ask_frends _delegate_ask_frends;
	private apiScript.delegate_isHasResponseSoc _delegate_isHasResponseSoc;
	private apiScript.delegate_StartGame _delegate_StartGame;
	private apiScript.delegate_takeBilling _delegate_takeBilling;

	#region SEND_SHARE_IMG
	private apiScript.delegate_shareIMG _delegate_shareIMG;
	
	public void send_shareIMG(apiScript.delegate_shareIMG funk,string message="",WWWForm form=null,Texture2D textures=null){
	}
	
	#endregion

	/// <summary>
	/// uids_arr must not be null, because string.Join throws on a null array. The ids go to the
	/// dialog joined by semicolons, and show_id tells JSMethodCallback which callback the reply
	/// belongs to.
	/// </summary>
	public void send_send_frends(apiScript.delegate_send_frends f1,string message="",string uids_str="",string[] uids_arr=null){
		_delegate_send_frends=f1;
		string _all_friends=string.Join(";", uids_arr);

		show_id="send_send_frends";
		JSshowNotification(message,"met=send_send_frends",_all_friends);

	}

	/// <summary>
	/// Opens the invite dialog with no extra arguments; the reply is handled under showInvite.
	/// </summary>
	public void send_invaite_frends(apiScript.delegate_invaite_frends f1,string message="",string uids_str="",string[] uids_arr=null){
		_delegate_invaite_frends=f1;

		JSshowInvite(message,null,null);
	}


	/// <summary>
	/// Same flow as send_send_frends, with its own callback and show_id.
	/// </summary>
	public void send_ask_frends(apiScript.delegate_ask_frends f1,string message="",string uids_str="",string[] uids_arr=null){
		_delegate_ask_frends=f1;

		string _all_friends=string.Join(";", uids_arr);

		show_id="send_ask_frends";
		JSshowNotification(message,"met=send_ask_frends",_all_friends);
	}
	
	private apiScript.delegate_buy _function_buy;
	/// <summary>
	/// Maps each product id to a dialog name, a description, an amount and a payId. The amounts
	/// equal the labels set in sendTakeBilling, and payId equals the money_price slot used for the
	/// same id. An unknown id keeps the defaults of empty texts, amount 0 and payId "0". The
	/// outcome arrives in JSMethodCallback under showPayment.
	/// </summary>
	public void buy(string id,apiScript.delegate_buy f1){

		buy_id=id;
		_function_buy=f1;

		string name_to_ok="";
		string name_to_what_will_be="";
		int count_ok=0;
		String payId="0";
		
		if(id=="250_coins_shop"){
			name_to_ok="250 монеток";
			name_to_what_will_be="Покупка 250 монеток";
			count_ok=15;
			payId="0";
		}else if(id=="1500_coins_shop"){
			name_to_ok="1500 монеток";
			name_to_what_will_be="Покупка 1500 монеток";
			count_ok=249;
			payId="1";
		}else if(id=="3000_coins_shop"){
			name_to_ok="3000 монеток";
			name_to_what_will_be="Покупка 3000 монеток";
			count_ok=349;
			payId="2";
		}else if(id=="7000_coins_shop"){
			name_to_ok="7000 монеток";
			name_to_what_will_be="Покупка 7000 монеток";
			count_ok=599;
			payId="3";
		}
		else if(id=="150_pins_shop"){
			name_to_ok="150 флажков";
			name_to_what_will_be="Покупка 150 флажков";
			count_ok=15;
			payId="4";
		}else if(id=="1000_pins_shop"){
			name_to_ok="1000 флажков";
			name_to_what_will_be="Покупка 1000 флажков";
			count_ok=249;
			payId="5";
		}else if(id=="4500_pins_shop"){
			name_to_ok="4500 флажков";
			name_to_what_will_be="Покупка 4500 флажков";
			count_ok=499;
			payId="6";
		}else if(id=="10_max_pins_shop"){
			name_to_ok="+10 флажков";
			name_to_what_will_be="Покупка 10 дополнительных флажков";
			count_ok=299;
			payId="7";
		}
		else if(id=="next_level"){
			name_to_ok="Следующий уровень";
			name_to_what_will_be="Вы пройдете на слжущий уровень";
			count_ok=15;
			payId="8";
		}
		else if(id=="remove_add"){
			name_to_ok="Отключить рекламу";
			name_to_what_will_be="Вы сможете играть без рекламы";
			count_ok=249;
			payId="9";
		}else if(id=="support_1"){
			name_to_ok="Помощь проекту";
			name_to_what_will_be="Добровольный взнос, который поможет ускорить появление новых уровней";
			count_ok=29;
			payId="10";
		}
		else if(id=="support_9"){
			name_to_ok="Помощь проект";
			name_to_what_will_be="Добровольный взнос, который поможет ускорить появление новых уровней";
			count_ok=50;
			payId="11";
		}
		else if(id=="support_29"){
			name_to_ok="Помощь проект";
			name_to_what_will_be="Добровольный взнос, который поможет ускорить появление новых уровней";
			count_ok=100;
			payId="12";
		}
		else if(id=="support_49"){
			name_to_ok="Помощь проект";
			name_to_what_will_be="Добровольный взнос, который поможет ускорить появление новых уровней";
			count_ok=500;
			payId="13";
		}

		JSshowPayment(name_to_ok,name_to_what_will_be,payId,count_ok,null,null,null,"true");
	}

	/// <summary>
	/// Before startup finishes, the callback is kept and APIMethodCallback calls it when the chain
	/// ends; after that it runs at once with true. A second call made before the end replaces the
	/// first callback.
	/// </summary>
	public void SetParent(apiScript.delegate_takeParent funk){
		if(!response_soc){
			_delegate_takeParent=funk;
		}else{
			funk(true);
		}
	}

	private apiScript.delegate_takeParent _delegate_takeParent;

	public void sendisHasResponseSoc(apiScript.delegate_isHasResponseSoc f){
		if(!response_soc){
			f(false);
		}else{
			f(true);
		}
	}


	/// <summary>
	/// Prices here are fixed labels rather than a store reply, so the callback is answered at once
	/// with true; the slot order matches payId in buy.
	/// </summary>
	public void sendTakeBilling(apiScript.delegate_takeBilling funk){
		_delegate_takeBilling=funk;

		UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price=new string[14];
		UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[0]="15 ОК";
		UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[1]="249 ОК";
		UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[2]="349 ОК";
		UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[3]="599 ОК";
		
		UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[4]="15 ОК";
		UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[5]="249 ОК";
		UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[6]="499 ОК";
		UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[7]="299 ОК";
		UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[8]="15 ОК";
		UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[9]="249 ОК";
		UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[10]="29 ОК";
		UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[11]="50 ОК";
		UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[12]="100 ОК";
		UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[13]="500 ОК";
		
		_delegate_takeBilling (true);
		
	}

	#region HANDLE_INIT_AND_SET_FRIENDS

	/// <summary>
	/// Step 0 of the chain; the reply with this user's fields is handled by the last branch of
	/// APIMethodCallback.
	/// </summary>
	public void StartApi(apiScript.delegate_StartGame funk){
		LogToConsole("====== > method:users.getCurrentUser StartApi");
		_delegate_StartGame=funk;
		Dictionary<string, string> arguments = new Dictionary<string, string>{
			{"method", "users.getCurrentUser"} ,
			{"fields", "allows_anonym_access, private, has_service_invisible, uid,online,first_name,last_name,current_location,pic_1,pic_5,pic_3,location,age,gender"}
		};
		this.CallApiMethod(arguments);
	}
	
	private void frends_info(){
		Dictionary<string, string> arguments = new Dictionary<string, string>{
			{"method", "friends.getAppUsers"}
		};
		this.CallApiMethod(arguments);
	}
	
	private void frends_info_all(){
		LogToConsole("====== > method:friends.get frends_info_all");
		Dictionary<string, string> _gorm = new Dictionary<string, string>{
			{"method", "friends.get"}
		};
		this.CallApiMethod(_gorm);
	}
	
	/// <summary>
	/// Rows are counted as Length/3 because each friend table has three columns: uid, display name
	/// and picture URL.
	/// </summary>
	private bool search_in_app_frends(string uid){
		for (int j=0;j<statics.userInfo.app_friends.Length/3;j++){
			if(statics.userInfo.app_friends[j,0].Equals(uid)){
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Sends the uids of up to 100 rows, starting at countApiFrendsForCikl and skipping null or
	/// empty uids, as one comma-joined users.getInfo request, then moves the start on by 100. For
	/// 250 friends the three batches cover rows 0–99, 100–199 and 200–249.
	/// </summary>
	private void poluchaem_podrobno_fr(){
		LogToConsole("====== > method:users.getInfo poluchaem_podrobno_fr");
		
		array_null_for_all_data=new Hashtable();
		int j=0;
		for (int i=countApiFrendsForCikl;i<countApiFrendsForCikl+100 && i<statics.userInfo.all_friends.Length/3;i++){
			if(statics.userInfo.all_friends[i,0]!=null && statics.userInfo.all_friends[i,0]!=""){
				array_null_for_all_data[j]=statics.userInfo.all_friends[i,0];
				j++;
			}
		}
		
		string[] temp = new string[array_null_for_all_data.Count];
		for (int n=0;n<array_null_for_all_data.Count;n++){
			temp[n]=array_null_for_all_data[n].ToString();
		}
		
		var uids=String.Join(",",temp);
		countApiFrendsForCikl=countApiFrendsForCikl+100;
		
		Dictionary<string, string> arguments = new Dictionary<string, string>{
			{"method", "users.getInfo"},
			{"uids",uids},
			{"fields"," uid, first_name, last_name, pic_1"}
			
		};
		this.CallApiMethod(arguments);
	}
	
	/// <summary>
	/// Returns the first row whose uid equals the argument, or -1 when none does; the NOAPP and APP
	/// variants below work the same way on their own tables.
	/// </summary>
	private int search_in_ALL_frends(string uid){
		for (int j=0;j<statics.userInfo.all_friends.Length/3;j++){
			
			if(statics.userInfo.all_friends[j,0].Equals(uid)){
				return j;
			}
		}
		return -1;
	}
	private int search_in_NOAPP_frends(string uid){
		for (int j=0;j<statics.userInfo.no_app_friends.Length/3;j++){
			if(statics.userInfo.no_app_friends[j,0].Equals(uid)){
				return j;
			}
		}
		return -1;
	}
	
	private int search_in_APP_frends(string uid){
		for (int j=0;j<statics.userInfo.app_friends.Length/3;j++){
			if(statics.userInfo.app_friends[j,0].Equals(uid)){
				return j;
			}
		}
		return -1;
	}

	
	/// <summary>
	/// Strips backslashes and returns a fixed placeholder picture when the text is "null" or any
	/// dot-separated part is exactly gif. For example, a.b/x.gif splits into a, b/x and gif, so the
	/// placeholder is returned.
	/// </summary>
	private string foto_gif(string str){
		string unicode = str.Replace("\\","");
		
		string returnString="";
		
		string[] t=unicode.Split('.');
		bool _flag=true;
		for (int j=0;j<t.Length;j++){
			if(t[j].Equals("gif")){
				_flag=false;
				break;
			}
		}
		if(unicode.Equals("null")){
			_flag=false;
		}
		if(_flag){
			returnString=unicode;
		}else{
			returnString="https://static.example/ok/stub_50x50.jpg";
		}
		
		return returnString;
	}


	/// <summary>
	/// Handles every API reply by branching on countApiOk, so the requests must stay in chain
	/// order: each branch raises the step or starts the next request. The step 3 branches are
	/// tested first. The final branch handles the first reply, and also any later reply with a
	/// non-empty uid that no earlier branch matched.
	/// </summary>
	protected override void APIMethodCallback(String param) {
		
		if(countApiOk==3 && countApiFrends<2){
			LogToConsole("OKAPIExample param: " + param);
		}
		
		JSONObject jsonObject = new JSONObject(param);
		// A detail batch: copies the full name and picture into every table where the uid is
		// found, rebuilds fr_str_uid as the player's id followed by each app friend's uid, then
		// requests the next batch or ends the chain.
		if(countApiOk==3 && countApiFrends>0){
			countApiFrends--;
			//добавляем имя и аватар
			
			int k=0;
			for(var i = 0; i < jsonObject.Count; i++){
				//find all
				k=search_in_ALL_frends(jsonObject[i]["uid"].str);
				if(k>=0){
					// The JSON text of each name field is deserialized with MiniJSON before first
					// and last name are joined with a space.
					statics.userInfo.all_friends[k,1]=Facebook.MiniJSON.Json.Deserialize(jsonObject[i]["first_name"].ToString())+" "+Facebook.MiniJSON.Json.Deserialize(jsonObject[i]["last_name"].ToString());
					
					statics.userInfo.all_friends[k,2]=foto_gif (jsonObject[i]["pic_1"].str);
					
				}
				
				//find no app
				k=search_in_NOAPP_frends(jsonObject[i]["uid"].str);
				if(k>=0){
					
					statics.userInfo.no_app_friends[k,1]=Facebook.MiniJSON.Json.Deserialize(jsonObject[i]["first_name"].ToString())+" "+Facebook.MiniJSON.Json.Deserialize(jsonObject[i]["last_name"].ToString());
					
					statics.userInfo.no_app_friends[k,2]=foto_gif (jsonObject[i]["pic_1"].str);
				}
				
				
				//find app
				k=search_in_APP_frends(jsonObject[i]["uid"].str);
				if(k>=0){
					
					statics.userInfo.app_friends[k,1]=Facebook.MiniJSON.Json.Deserialize(jsonObject[i]["first_name"].ToString())+" "+Facebook.MiniJSON.Json.Deserialize(jsonObject[i]["last_name"].ToString());
					
					statics.userInfo.app_friends[k,2]=foto_gif (jsonObject[i]["pic_1"].str);
				}
			}
			
			if(statics.userInfo.app_friends.Length/3>0){
				statics.userInfo.fr_str_uid=statics.userInfo.id;
				for (int j=0;j<statics.userInfo.app_friends.Length/3;j++){
					statics.userInfo.fr_str_uid=statics.userInfo.fr_str_uid+","+statics.userInfo.app_friends[j,0];
				}
			}else{
				statics.userInfo.fr_str_uid=statics.userInfo.id;
			}
			
			if(countApiFrends>0){
				poluchaem_podrobno_fr();
			}else{
				response_soc=true;
				_delegate_StartGame(true);
				_delegate_StartGame=null;
				if(_delegate_takeParent!=null){_delegate_takeParent(true);_delegate_takeParent=null;}
			}
			
		}else if(countApiOk==3 && countApiFrends==0){
			
			// Step 3 with no batches left ends the chain the same way the last batch does.
			response_soc=true;
			_delegate_StartGame(true);
			_delegate_StartGame=null;
			if(_delegate_takeParent!=null){_delegate_takeParent(true);_delegate_takeParent=null;}
			
		}else if(countApiOk==2){
			// The step 2 reply is a plain array of all friend uids. Each uid becomes a row with
			// picture "null", and uids not found among the app friends are also gathered for
			// no_app_friends. With an empty reply, both tables keep their previous contents.
			countApiOk++;
			if(jsonObject.Count>0){
				statics.userInfo.all_friends=new string[jsonObject.Count,3];
				
				int j=0;
				for (int i=0;i<jsonObject.Count;i++){
					statics.userInfo.all_friends[i,0]=jsonObject[i].str;
					statics.userInfo.all_friends[i,2]="null";
					
					if(!search_in_app_frends(jsonObject[i].str)){
						array_null[j]=jsonObject[i].str;
						j++;
					}
					
				}
				
				if(array_null.Count>0){
					statics.userInfo.no_app_friends=new string[array_null.Count,3];
					for(int n=0;n<array_null.Count;n++){
						statics.userInfo.no_app_friends[n,0]=array_null[n].ToString();
						statics.userInfo.no_app_friends[n,2]="null";
					}
				}
				
				
			}
			
			if(statics.userInfo.all_friends.Length/3>0){
				// Batch count rounds up: 250 rows give 250/100 = 2.5, so 3 batches.
				countApiFrends=Mathf.Ceil(statics.userInfo.all_friends.Length/3f/100f);
				poluchaem_podrobno_fr();
			}else{
				response_soc=true;
				_delegate_StartGame(true);
				_delegate_StartGame=null;
				if(_delegate_takeParent!=null){_delegate_takeParent(true);_delegate_takeParent=null;}
			}
			
			
		}else if(countApiOk==1){
			// The step 1 reply lists app users under uids; their rows start with picture "null"
			// until details arrive, and then the full friend list is requested.
			countApiOk++;
			if(jsonObject["uids"].Count>0){
				
				statics.userInfo.app_friends=new string[jsonObject["uids"].Count,3];
				for (int i=0;i<jsonObject["uids"].Count;i++){
					statics.userInfo.app_friends[i,0]=jsonObject["uids"][i].str;
					statics.userInfo.app_friends[i,2]="null";
				}
				
			}
			
			frends_info_all();
			
		}else if((jsonObject["uid"].str!=null && jsonObject["uid"].str!="") || countApiOk==0){
			// Fills the player's profile from the first reply. The locale label is fixed, while
			// locale takes the city from location, so this reply needs a location object.
			countApiOk++;
			
			statics.userInfo.fulName = jsonObject["last_name"].str;
			statics.userInfo.first_name =jsonObject["first_name"].str;
			statics.userInfo.idParent = jsonObject["uid"].str;
			
			statics.userInfo.picture =foto_gif(jsonObject["pic_1"].str);
			
			statics.userInfo.id = jsonObject["uid"].str;;
			statics.userInfo.localeACTIV = "Русский";
			statics.userInfo.locale = jsonObject["location"]["city"].str;
			
			frends_info();
			
		}
		
		
	}
	#endregion


	#region HANDLE_JS

	private string show_id;
	

	/// <summary>
	/// Dispatches dialog replies by their method field. A showNotification reply goes to the ask or
	/// send callback chosen by show_id, with data passed on only when result is ok. An invite reply
	/// passes both the result flag and the data. A payment reply reports completed or error
	/// together with buy_id. Callbacks are not cleared here, so each stays stored until the next
	/// request of its kind replaces it.
	/// </summary>
	protected override void JSMethodCallback(String param) {

		LogToConsole("OKAPIExample JSCALLBACK: " + param);
		JSONObject jsonObject = new JSONObject(param);

		if(jsonObject["method"].str.Equals("showNotification")){
			if(show_id.Equals("send_ask_frends")){
				if(jsonObject["result"].str.Equals("ok")){

					_delegate_ask_frends(true,jsonObject["data"].str);
				}else{

					_delegate_ask_frends(false,"");
				}


			}else if(show_id.Equals("send_send_frends")){
				if(jsonObject["result"].str.Equals("ok")){ 
					_delegate_send_frends(true,jsonObject["data"].str);
				}else{
					_delegate_send_frends(false,"");
				}
			}


		}

		if(jsonObject["method"].str.Equals("showInvite")){
			_delegate_invaite_frends(jsonObject["result"].str.Equals("ok"),jsonObject["data"].str);
		}

		if(jsonObject["method"].str.Equals("showPayment")){
			if(jsonObject["result"].str.Equals("ok")){ 			
				_function_buy("completed",buy_id,string.Empty);
			}else{
				_function_buy("error",buy_id,"cancellation player");
			}
		}


	}



	#endregion
}
