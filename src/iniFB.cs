using System.Collections.Generic;
using UnityEngine;

public class iniFB : MonoBehaviour {

	private bool response_soc;

	private apiScript.delegate_shareIMG _delegate_shareIMG;
	private apiScript.delegate_send_frends _delegate_send_frends;
	private apiScript.delegate_invaite_frends _delegate_invaite_frends;
	private apiScript.delegate_ask_frends _delegate_ask_frends;
	private apiScript.delegate_takeParent _delegate_takeParent;
	private apiScript.delegate_StartGame _delegare_StartGame;
	private apiScript.delegate_buy _function_buy;
	private string buy_id;

	public void send_shareIMG(apiScript.delegate_shareIMG funk,string message="",WWWForm gorm=null,Texture2D textures=null){
		_delegate_shareIMG=funk;
	}

	public void send_send_frends(apiScript.delegate_send_frends f1,string message="",string uids_str="",string[] uids_arr=null){
		_delegate_send_frends=f1;
	}

	public void send_invaite_frends(apiScript.delegate_invaite_frends f1,string message="",string uids_str="",string[] uids_arr=null){
		_delegate_invaite_frends=f1;
	}

	public void send_ask_frends(apiScript.delegate_ask_frends f1,string message="",string uids_str="",string[] uids_arr=null){
		_delegate_ask_frends=f1;
	}

	public void buy(string id,apiScript.delegate_buy f1){
		buy_id=id;
		_function_buy=f1;
	}

	public void SetParent(apiScript.delegate_takeParent funk){
		if(!response_soc){
			_delegate_takeParent=funk;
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

	public void StartApi(apiScript.delegate_StartGame funk){
		_delegare_StartGame=funk;
	}
}
