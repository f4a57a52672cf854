/*
 * Wraps the social SDK's log-in, Graph queries, app requests, photo share and canvas payment
 * behind apiScript's delegate types. Each public call stores the caller's delegate in a field and
 * gives a private handler to the SDK, which answers that delegate when the result arrives. Log-in
 * runs as a chain (login, login_r, me_r, app_frends_r, no_app_frends_r) that fills
 * statics.userInfo step by step. Only the last step sets response_soc and calls response, which
 * answers the delegates that StartApi and SetParent left waiting.
 */
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

public class iniFB : MonoBehaviour {

	/// <summary>
	/// Set once both friend lists have been read and never cleared here, so later SetParent and
	/// sendisHasResponseSoc calls answer true without a new log-in.
	/// </summary>
	private bool response_soc;

	/// <summary>
	/// Kept so pay_r can name the product in its answer; a second buy before the first answer
	/// overwrites it and _function_buy.
	/// </summary>
	private string buy_id;

	private apiScript.delegate_send_frends _delegate_send_frends;
	private apiScript.delegate_invaite_frends _delegate_invaite_frends;
	private apiScript.delegate_ask_frends _delegate_ask_frends;
	private apiScript.delegate_takeParent _delegate_takeParent;
	private apiScript.delegate_StartGame _delegate_StartGame;

	#region SEND_SHARE_IMG
	private apiScript.delegate_shareIMG _delegate_shareIMG;

	public void send_shareIMG(apiScript.delegate_shareIMG funk,string message="",WWWForm form=null,Texture2D textures=null){
		_delegate_shareIMG=funk;
		FB.API("me/photos",HttpMethod.POST,share_r,form);
	}

	private void share_r(IGraphResult result){
		// Success here means only that the Graph answer carries no error.
		_delegate_shareIMG(string.IsNullOrEmpty(result.Error));
		_delegate_shareIMG=null;
	}
	#endregion

	public void send_send_frends(apiScript.delegate_send_frends f1,string message="",string uids_str="",string[] uids_arr=null){
		_delegate_send_frends=f1;
		FB.AppRequest(message,uids_arr,null,null,null,"send_send_frends",string.Empty,send_r);
	}

	private void send_r(IAppRequestResult result){
		// Reports success (no error and not cancelled) and the recipients joined by commas; To of
		// "1" and "2" gives "1,2", and no To gives "".
		_delegate_send_frends(string.IsNullOrEmpty(result.Error) && !result.Cancelled,result.To==null ? "" : string.Join(",",result.To));
	}

	public void send_invaite_frends(apiScript.delegate_invaite_frends f1,string message="",string uids_str="",string[] uids_arr=null){
		_delegate_invaite_frends=f1;
		// The app_non_users filter limits the selector to friends who don't play yet.
		FB.AppRequest(message,uids_arr,new List<object>{"app_non_users"},null,null,"send_invaite_frends",string.Empty,invaite_r);
	}

	private void invaite_r(IAppRequestResult result){
		_delegate_invaite_frends(string.IsNullOrEmpty(result.Error) && !result.Cancelled,result.To==null ? "" : string.Join(",",result.To));
	}

	public void send_ask_frends(apiScript.delegate_ask_frends f1,string message="",string uids_str="",string[] uids_arr=null){
		_delegate_ask_frends=f1;
		FB.AppRequest(message,uids_arr,null,null,null,"send_ask_frends",string.Empty,ask_r);
	}

	private void ask_r(IAppRequestResult result){
		_delegate_ask_frends(string.IsNullOrEmpty(result.Error) && !result.Cancelled,result.To==null ? "" : string.Join(",",result.To));
	}

	private apiScript.delegate_buy _function_buy;
	public void buy(string id,apiScript.delegate_buy f1){
		buy_id=id;
		_function_buy=f1;
		FB.Canvas.Pay(id,"purchaseitem",1,pay_r);
	}

	private void pay_r(IPayResult result){
		if(string.IsNullOrEmpty(result.Error) && !result.Cancelled){
			// Any error or cancel is reported as "error" with the same reason text.
			_function_buy("completed",buy_id,string.Empty);
		}else{
			_function_buy("error",buy_id,"cancellation player");
		}
	}

	public void SetParent(apiScript.delegate_takeParent funk){
		// Before the first full log-in the delegate waits for response; after it the delegate is
		// answered at once with true.
		if(!response_soc){
			_delegate_takeParent=funk;
			login();
		}else{
			funk(true);
		}
	}

	public void sendisHasResponseSoc(apiScript.delegate_isHasResponseSoc f){
		if(!response_soc){
			f(false);
		}else{
			f(true);
		}
	}

	#region HANDLE_INIT_AND_SET_FRIENDS

	public void StartApi(apiScript.delegate_StartGame funk){
		_delegate_StartGame=funk;
		login();
	}

	private void login(){
		// Log-in is asked only from Init's callback, since calls made before Init answer an error.
		FB.Init(() => FB.LogInWithReadPermissions(new List<string>{"public_profile","user_friends"},login_r));
	}

	private void login_r(ILoginResult result){
		// A cancel or error ends the chain: waiting delegates get false and response_soc stays
		// unset.
		if(result.Cancelled || !string.IsNullOrEmpty(result.Error)){
			response(false);
		}else{
			FB.API("me?fields=id,name,first_name,picture",HttpMethod.GET,me_r);
		}
	}

	private void me_r(IGraphResult result){
		JSONObject jsonObject = new JSONObject(result.RawResult);

		statics.userInfo.idParent = jsonObject["id"].str;
		statics.userInfo.fulName = jsonObject["name"].str;
		statics.userInfo.first_name = jsonObject["first_name"].str;
		statics.userInfo.picture = jsonObject["picture"]["data"]["url"].str;
		// Only on WEB does the account id also become the player's id; otherwise
		// statics.userInfo.id is left as it was.
		if(statics.userOptions.DEVISE.Equals("WEB")){
			statics.userInfo.id = jsonObject["id"].str;
		}

		FB.API("me/friends?fields=id,name,picture",HttpMethod.GET,app_frends_r);
	}

	private void app_frends_r(IGraphResult result){
		statics.userInfo.app_friends = frends(result.RawResult);
		// The lists are read one after the other, playing friends first, so no_app_frends_r can
		// merge both.
		FB.API("me/invitable_friends?fields=id,name,picture",HttpMethod.GET,no_app_frends_r);
	}

	/// <summary>
	/// Friends who don't play come last: all_friends holds both lists as [id, name, photo].
	/// </summary>
	private void no_app_frends_r(IGraphResult result){
		statics.userInfo.no_app_friends = frends(result.RawResult);

		// Both arrays are [n,3], so Length/3 gives rows; 2 playing and 3 other friends give 5
		// rows, rows 0-1 from app_friends and rows 2-4 from no_app_friends[i-2].
		int app = statics.userInfo.app_friends.Length/3;
		int no_app = statics.userInfo.no_app_friends.Length/3;
		statics.userInfo.all_friends = new string[app+no_app,3];
		for (int i=0;i<app+no_app;i++){
			for (int k=0;k<3;k++){
				statics.userInfo.all_friends[i,k] = i<app ? statics.userInfo.app_friends[i,k] : statics.userInfo.no_app_friends[i-app,k];
			}
		}

		// Starts with the player's id, then adds playing friends only, e.g. "10,21,22".
		statics.userInfo.fr_str_uid=statics.userInfo.id;
		for (int j=0;j<app;j++){
			statics.userInfo.fr_str_uid=statics.userInfo.fr_str_uid+","+statics.userInfo.app_friends[j,0];
		}

		response_soc=true;
		response(true);
	}

	private string[,] frends(string param){
		// Each item of data gives one row of id, name and picture URL.
		JSONObject data = new JSONObject(param)["data"];
		string[,] arr = new string[data.Count,3];
		for (int i=0;i<data.Count;i++){
			arr[i,0] = data[i]["id"].str;
			arr[i,1] = data[i]["name"].str;
			arr[i,2] = data[i]["picture"]["data"]["url"].str;
		}
		return arr;
	}

	private void response(bool resp){
		if(_delegate_StartGame!=null){
			// Each delegate is cleared before it runs, so each is answered once and one stored
			// again during the call is not wiped.
			apiScript.delegate_StartGame f = _delegate_StartGame;
			_delegate_StartGame=null;
			f(resp);
		}
		if(_delegate_takeParent!=null){
			apiScript.delegate_takeParent f = _delegate_takeParent;
			_delegate_takeParent=null;
			f(resp);
		}
	}
	#endregion
}
