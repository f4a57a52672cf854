/// <summary>
/// Offers the same public calls as the other platform classes (sharing, friend requests, purchases,
/// price loading and startup), but most of them only store the caller's callback or do nothing, and
/// no stored callback is invoked inside this class. response_soc is never set true here, so
/// SetParent keeps its callback and sendisHasResponseSoc always answers false.
/// </summary>
public class iniVK : UnityEngine.MonoBehaviour {

	#region PRIVATE_MEMBERS
	private bool response_soc;

	private int countErrorInitSoc;
	private int countErrorServer;
	#endregion



	#region INIT_SERVER_GAME


	private apiScript.delegate_shareIMG _delegate_shareIMG;
	
	public void send_shareIMG(apiScript.delegate_shareIMG funk,string message="",UnityEngine.WWWForm form=null,UnityEngine.Texture2D textures=null){
		


	}

	private apiScript.delegate_send_frends _delegate_send_frends;
	
	public void send_send_frends(apiScript.delegate_send_frends f1,string message="",string uids_str="",string[] uids_arr=null){
		


	}

	
	private apiScript.delegate_invaite_frends _delegate_invaite_frends;
	
	public void send_invaite_frends(apiScript.delegate_invaite_frends f1,string message="",string uids_str="",string[] uids_arr=null){

			_delegate_invaite_frends=f1;


	}
	
	private apiScript.delegate_ask_frends _delegate_ask_frends;
	
	public void send_ask_frends(apiScript.delegate_ask_frends f1,string message="",string uids_str="",string[] uids_arr=null){

		
	}
	
	private apiScript.delegate_buy _function_buy;
	private string buy_id;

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
	private apiScript.delegate_takeParent _delegate_takeParent;
	
	private apiScript.delegate_isHasResponseSoc _delegate_isHasResponseSoc;
	
	public void sendisHasResponseSoc(apiScript.delegate_isHasResponseSoc f){
		if(!response_soc){
			f(false);
		}else{
			f(true);
		}
	}

	
	#region HANDLE_INIT_AND_SET_FRIENDS
	
	private apiScript.delegate_StartGame _delegate_StartGame;
	
	/// <summary>
	/// Keeps the callback only; no request is started and nothing here calls it.
	/// </summary>
	public void StartApi(apiScript.delegate_StartGame funk){


		_delegate_StartGame=funk;
		
	}
	






	#region handle_js


	#endregion

	#endregion



	#endregion
	
	
	#region HANDLE_BILLIN

	private apiScript.delegate_takeBilling _delegate_takeBilling;

	public void sendTakeBilling(apiScript.delegate_takeBilling funk){

		_delegate_takeBilling=funk;
		
	}


	#endregion




}
