/*
 * Connects the game's purchase, price-list and image-sharing calls to the native mobile plugin's
 * billing and sharing APIs. A purchase stores the product id and the caller's callback, then asks
 * the plugin to buy. The transaction-finished event, subscribed only while the component is
 * enabled, reports the outcome back through that callback. Loading prices subscribes to the
 * product-request events, requests the products listed in the plugin settings, and on success
 * writes each known product's localized price into a 14-slot array on the statics component of
 * /mainCore before answering the caller. After one successful load, later price requests are
 * answered at once without asking the plugin again.
 */
using VoxelBusters.NativePlugins;
using System.Collections;
using UnityEngine;

public class iniMOBILLE : MonoBehaviour {
	#region PRIVATE_MEMBERS
	private bool active_soc;
	/// <summary>
	/// Product id from the last buy call; every transaction report sends this id back, whichever
	/// transaction the report came from.
	/// </summary>
	private string buy_id;

	/// <summary>
	/// Set true after one successful price load; from then on sendTakeBilling calls back with true
	/// immediately.
	/// </summary>
	private bool response_billing;
	private int m_productIter;
	private BillingProduct[] m_products;
	private bool m_productRequestFinished;
	
	#endregion



	private apiScript.delegate_shareIMG _delegate_shareIMG;

	/// <summary>
	/// Shares the message and texture with an empty share-option array; the plugin's result arrives
	/// in share_r.
	/// </summary>
	public void send_shareIMG(apiScript.delegate_shareIMG funk,string message="",WWWForm form=null,Texture2D textures=null){

		_delegate_shareIMG=funk;
		eShareOptions[] _shareOptions = new eShareOptions[0];
		NPBinding.Sharing.ShareImage(message, textures, _shareOptions, share_r);

	}

	/// <summary>
	/// Reports true whatever the share result is, then drops the callback, so each share needs a
	/// new one.
	/// </summary>
	void share_r(eShareResult _res){

		_delegate_shareIMG(true);
		_delegate_shareIMG=null;
	}



	private apiScript.delegate_buy _function_buy;
	
	/// <summary>
	/// buy_id and the callback must be set before the plugin call, because TransactionFinishedEvent
	/// reads both when the purchase finishes.
	/// </summary>
	public void buy(string id,apiScript.delegate_buy f1){
		buy_id=id;

		_function_buy=f1;

		BuyProduct(id);
		
	}

	#region BILLING REQUEST API 
	
	void BuyProduct (string _productIdentifier)
	{
		NPBinding.Billing.BuyProduct(_productIdentifier);
	}
	
	void RestoreCompletedTransactions ()
	{
		NPBinding.Billing.RestoreCompletedTransactions();
	}
	
	bool IsProductPurchased (string _productIdentifier)
	{
		return NPBinding.Billing.IsProductPurchased(_productIdentifier);
	}
	/// <summary>
	/// Logs a warning on each enable while the Android public key is empty, then listens for
	/// finished transactions; OnDisable removes the same handler, so a disabled component receives
	/// no transaction results.
	/// </summary>
	void OnEnable ()
	{
		if (string.IsNullOrEmpty(NPSettings.Billing.Android.PublicKey))
		{
			Debug.Log ("Alert : Add public key in NPSettings for billing on Android. Else purchase process will be aborted.");
		}	
		
		Billing.TransactionFinishedEvent 				+= TransactionFinishedEvent;
	}
	
	void OnDisable ()
	{
		Billing.TransactionFinishedEvent 				-= TransactionFinishedEvent;

		
	}
	
	
	
	#endregion
	
	
	#region BILLING API CALLBACKS
	
	/// <summary>
	/// Walks every finished transaction: state PURCHASED reports "completed" with an empty message,
	/// and any other state reports "error" with the transaction's Error text. An exception while
	/// reading one transaction reports one fixed error text, and an exception from the list itself
	/// reports another. The callback is cleared after each report.
	/// </summary>
	private void TransactionFinishedEvent (IList _finishedTransactions)
	{
		try{
			
			foreach (BillingTransaction _transaction in _finishedTransactions)
			{
				try{
					eBillingTransactionState _transactionState = _transaction.TransactionState;
					string _error						   = _transaction.Error;	

					if(_transactionState.ToString()=="PURCHASED"){
						
						_function_buy("completed",buy_id,string.Empty);
						_function_buy=null;
					}else{
						
						_function_buy("error",buy_id,_error);
						_function_buy=null;
					}
				}catch(System.Exception e){

					_function_buy("error",buy_id,"xz error");
					_function_buy=null;
				}
			}
		}catch(System.Exception e){

			_function_buy("error",buy_id,"user close bay windows");
			_function_buy=null;
		}
		
	}
	
	apiScript.delegate_takeBilling _delegate_takeBilling;
	/// <summary>
	/// If prices are already loaded the callback runs at once with true; otherwise it is kept, the
	/// three product events are subscribed, and the products from NPSettings are requested.
	/// </summary>
	public void sendTakeBilling(apiScript.delegate_takeBilling f){
	
		if(!response_billing){
			_delegate_takeBilling=f;
			m_products					  =	NPSettings.Billing.Products;
			m_productRequestFinished	  =	false;

			Billing.BillingProductsRequestFinishedEvent	+=	BillingProductsRequestFinishedEvent;
			Billing.DidFinishProductsRequestEvent		+=	DidFinishProductsRequestEvent;
			Billing.DidReceiveTransactionInfoEvent		+=	DidReceiveTransactionInfoEvent;
			RequestBillingProducts(m_products);

		}else{
			f(true);
		}
	}


	private void DidReceiveTransactionInfoEvent (BillingTransaction[] _transactionList, string _error)
	{

	}

	
	
	private void DidFinishProductsRequestEvent (BillingProduct[] _regProductsList, string _error)
	{

	}
	
	
	/// <summary>
	/// Answers false when the plugin returns an error or a null list. On success it replaces
	/// money_price with 14 null slots and fills the slot matching each identifier, so
	/// 250_coins_shop goes to 0 and support_49 to 13, the same order as payId in iniOK.buy. An
	/// unlisted identifier is ignored, and a listed product missing from the reply leaves its slot
	/// null.
	/// </summary>
	private void BillingProductsRequestFinishedEvent (IList _regProductsList, string _error)
	{
		if(string.IsNullOrEmpty(_error) && _regProductsList!=null){

			UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price=new string[14];

			int j=0;
			foreach (BillingProduct _product in _regProductsList)
			{

				if(_product.ProductIdentifier.ToString().Equals("250_coins_shop")){
					UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[0]=_product.LocalizedPrice.ToString();
				}else if(_product.ProductIdentifier.ToString().Equals("1500_coins_shop")){
					UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[1]=_product.LocalizedPrice.ToString();
				}else if(_product.ProductIdentifier.ToString().Equals("3000_coins_shop")){
					UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[2]=_product.LocalizedPrice.ToString();
				}else if(_product.ProductIdentifier.ToString().Equals("7000_coins_shop")){
					UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[3]=_product.LocalizedPrice.ToString();
				}else if(_product.ProductIdentifier.ToString().Equals("150_pins_shop")){
					UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[4]=_product.LocalizedPrice.ToString();
				}else if(_product.ProductIdentifier.ToString().Equals("1000_pins_shop")){
					UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[5]=_product.LocalizedPrice.ToString();
				}else if(_product.ProductIdentifier.ToString().Equals("4500_pins_shop")){
					UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[6]=_product.LocalizedPrice.ToString();
				}
				else if(_product.ProductIdentifier.ToString().Equals("10_max_pins_shop")){
					UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[7]=_product.LocalizedPrice.ToString();
				}
				else if(_product.ProductIdentifier.ToString().Equals("next_level")){
					UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[8]=_product.LocalizedPrice.ToString();
				}
				else if(_product.ProductIdentifier.ToString().Equals("remove_add")){
					UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[9]=_product.LocalizedPrice.ToString();
				}else if(_product.ProductIdentifier.ToString().Equals("support_1")){
					UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[10]=_product.LocalizedPrice.ToString();
				}
				else if(_product.ProductIdentifier.ToString().Equals("support_9")){
					UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[11]=_product.LocalizedPrice.ToString();
				}
				else if(_product.ProductIdentifier.ToString().Equals("support_29")){
					UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[12]=_product.LocalizedPrice.ToString();
				}
				else if(_product.ProductIdentifier.ToString().Equals("support_49")){
					UnityEngine.GameObject.Find("/mainCore").GetComponent<statics>().money_price[13]=_product.LocalizedPrice.ToString();
				}
				j++;
			}

			// Set before calling back, so a sendTakeBilling made from inside the callback is
			// answered at once.
			response_billing=true;

			_delegate_takeBilling(true);
			_delegate_takeBilling=null;
		}else{

			_delegate_takeBilling(false);
			_delegate_takeBilling=null;
		}
	}

	void RequestBillingProducts (BillingProduct[] _products)
	{
		NPBinding.Billing.RequestForBillingProducts(_products);
	}
	
	#endregion
}
