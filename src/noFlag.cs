/*
 * Runs a window shown when the player has no flags left. It counts down to the next flag refill,
 * offers a rewarded ad, a paid pack of 150 flags and an optional reminder notification. Start sets
 * up the labels, the reminder checkbox and the native notification handlers, and shows the ad
 * button only when an ad is ready. Update redraws the countdown from statics.timeForUpFlag every
 * frame. exit can schedule a one-shot local notification built by CreateNotification, then asks
 * coreGame to remove the window.
 */
using UnityEngine;

public class noFlag : MonoBehaviour {
	
	VoxelBusters.NativePlugins.NotificationType			m_notificationType;
	/// <summary>
	/// exit appends the ID returned by ScheduleLocalNotification here each time it schedules a
	/// reminder.
	/// </summary>
	private System.Collections.ArrayList				m_scheduledNotificationIDList	= new System.Collections.ArrayList();
	
	
	// Use this for initialization
	void Start () {
		
		
		// The button caption comes from the noFlafTrans component on the child named "trans".
		transform.Find("ButtonGo/TextMesh").gameObject.GetComponent<tk2dTextMesh>().text=transform.Find("trans").gameObject.GetComponent<I2.Loc.noFlafTrans>().sum_tex();

		// WEB builds get no native notifications, so the reminder checkbox is hidden and no
		// handlers are attached; exit also skips scheduling there.
		if(statics.userOptions.DEVISE == "WEB")
		{
			transform.Find("CheckboxControl").gameObject.SetActive(false);
		}else{

			// All four launch and receive events go to AppendNotificationResult, and the
			// registration event goes to a handler that does nothing.
			VoxelBusters.NativePlugins.NotificationService.DidFinishRegisterForRemoteNotificationEvent	+= DidFinishRegisterForRemoteNotificationEvent;
			VoxelBusters.NativePlugins.NotificationService.DidLaunchWithLocalNotificationEvent			+= DidLaunchWithLocalNotificationEvent;
			VoxelBusters.NativePlugins.NotificationService.DidLaunchWithRemoteNotificationEvent			+= DidLaunchWithRemoteNotificationEvent;
			VoxelBusters.NativePlugins.NotificationService.DidReceiveLocalNotificationEvent				+= DidReceiveLocalNotificationEvent;
			VoxelBusters.NativePlugins.NotificationService.DidReceiveRemoteNotificationEvent			+= DidReceiveRemoteNotificationEvent;
			
			NPBinding.NotificationService.RegisterNotificationTypes(VoxelBusters.NativePlugins.NotificationType.Alert);

		}

		//ADS
		try {
			// The ad button's visibility is fixed here from the readiness of the rewarded zone at
			// Start. If the check throws, the exception is only logged and the button keeps its
			// scene state.
			if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideoZone")) { 
				transform.Find("ButtonShare").gameObject.SetActive(true);
			}else{
				transform.Find("ButtonShare").gameObject.SetActive(false);
			}
		}catch (System.Exception e) {
			Debug.Log("Advertisement IsReady ");
		}
	}
	
	
	
	// ADD OR BROWSE NOTIFICATION 
	private void 	DidLaunchWithLocalNotificationEvent (VoxelBusters.NativePlugins.CrossPlatformNotification _notification)
	{
		// Append result
		AppendNotificationResult(_notification);
	}	
	
	
	private void 	DidLaunchWithRemoteNotificationEvent (VoxelBusters.NativePlugins.CrossPlatformNotification _notification)
	{
		// Append result
		AppendNotificationResult(_notification);
	}	
	
	private void 	DidReceiveLocalNotificationEvent (VoxelBusters.NativePlugins.CrossPlatformNotification _notification)
	{
		// Append result
		AppendNotificationResult(_notification);
	}	
		
	private void 	DidReceiveRemoteNotificationEvent (VoxelBusters.NativePlugins.CrossPlatformNotification _notification)
	{
		// Append result
		AppendNotificationResult(_notification);
	}
	//===========
	private void 	DidFinishRegisterForRemoteNotificationEvent (string _deviceToken, string _error)
	{	

	}
	
	
    /// <summary>
    /// On ANDROID this replaces the incoming notification's title and ticker text, using the same
    /// localized term as CreateNotification.
    /// </summary>
    private void AppendNotificationResult (VoxelBusters.NativePlugins.CrossPlatformNotification _notification)
	{
		
		System.Collections.IDictionary	_userInfo		= _notification.UserInfo;

		if(statics.userOptions.DEVISE == "ANDROID")
		{
			_notification.AndroidProperties.ContentTitle			= "Hot Cold Trivia";
			_notification.AndroidProperties.TickerText				= I2.Loc.LocalizationManager.GetTermTranslation("Текст напомнить",false).ToString();
		}


		string  _userInfoInString;

		if (_userInfo != null)
		{
			_userInfoInString		= string.Empty;
			foreach (string _key in _userInfo.Keys)
			{
				// Each entry becomes one "key : value" line; for example, the payload from
				// CreateNotification gives "data : custom data\n".
				_userInfoInString	= _userInfoInString + _key + " : " + _userInfo[_key] + "\n";
			}
		}
		else
		{
			_userInfoInString = "NULL";
		}
	}
	
	
	//SPEC NOTIFICATION
	private VoxelBusters.NativePlugins.CrossPlatformNotification CreateNotification(long _fireAfterSec, VoxelBusters.NativePlugins.eNotificationRepeatInterval _repeatInterval)
	{
		// Create custom data
		System.Collections.IDictionary _userInfo																= new System.Collections.Generic.Dictionary<string, string>();
		_userInfo[@"data"]																						= @"custom data";
		
		// Create iOS
		VoxelBusters.NativePlugins.CrossPlatformNotification.iOSSpecificProperties	_iosProperty			= new VoxelBusters.NativePlugins.CrossPlatformNotification.iOSSpecificProperties();
		_iosProperty.HasAction																					= true;
		_iosProperty.AlertAction																				= "alert action";
		
		
		
		
		// Create Android
		VoxelBusters.NativePlugins.CrossPlatformNotification.AndroidSpecificProperties _androidProperty			= new VoxelBusters.NativePlugins.CrossPlatformNotification.AndroidSpecificProperties();
		_androidProperty.ContentTitle																			= "Hot Cold Trivia";
		_androidProperty.TickerText																				= "Keep the files in Assets";
		_androidProperty.LargeIcon																				= "icopost.png";
		
		// Create notification
		VoxelBusters.NativePlugins.CrossPlatformNotification	_notification									= new VoxelBusters.NativePlugins.CrossPlatformNotification();
		_notification.AlertBody																					= I2.Loc.LocalizationManager.GetTermTranslation("Текст напомнить",false).ToString();
		// FireDate is local time plus the delay; for example, exit passing 2400 fires 40 minutes
		// later.
		_notification.FireDate																					= System.DateTime.Now.AddSeconds(_fireAfterSec);
		_notification.RepeatInterval																			= _repeatInterval;
		_notification.UserInfo																					= _userInfo;
		_notification.iOSProperties																				= _iosProperty;
		_notification.AndroidProperties																			= _androidProperty;

		
		// These lines write through to _androidProperty, so the ticker text set above is replaced
		// by the localized term before the notification is returned.
		_notification.AndroidProperties.ContentTitle														    = "Hot Cold Trivia";
		_notification.AndroidProperties.TickerText																= I2.Loc.LocalizationManager.GetTermTranslation("Текст напомнить",false).ToString();

		return _notification;
	}
	
	// Update is called once per frame
	void Update () {
		// dataInString formats the remaining time in timeForUpFlag for the "tx" label.
		transform.Find("tx").gameObject.GetComponent<tk2dTextMesh>().text 	= GameObject.Find("mainCore").GetComponent<statics>().dataInString(GameObject.Find("mainCore").GetComponent<statics>().timeForUpFlag);
		// While the countdown stays below 1, each frame asks statics to reload and coreGame to
		// remove this window.
		if(GameObject.Find("mainCore").GetComponent<statics>().timeForUpFlag<1)
		{
			GameObject.Find("/mainCore").GetComponent<statics>().rsend_reload();
			GameObject.Find("gameMC/coreGame").GetComponent<coreGame>().removeShopInGame();
		}
	}
	//SHOP
	public void ShareFB () {
		
		// The button is hidden before the ad starts so it can't be pressed again during playback.
		transform.Find("ButtonShare").gameObject.SetActive(false);

		try {
			if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideoZone")) { 
				// isExit stays false while the ad plays and the callback sets it back to true
				// whatever the result; only a Finished result grants 10 flags.
				statics.userOptions.isExit=false;
				UnityEngine.Advertisements.Advertisement.Show("rewardedVideoZone", new UnityEngine.Advertisements.ShowOptions {resultCallback = result => {
						statics.userOptions.isExit=true;
						Debug.Log("result "+result);
						if (result == UnityEngine.Advertisements.ShowResult.Finished) {
							Debug.Log("result==ShowResult.Finished");
							GameObject.Find("/mainCore").GetComponent<statics>().flag_plus(10);
						}
					}
				});
			}
		}catch (System.Exception e) {
			Debug.Log("Advertisement IsReady ");
		}
		
		
	}
	
	//NOTIFICATION
	private string ScheduleLocalNotification (VoxelBusters.NativePlugins.CrossPlatformNotification _notification)
	{
		return NPBinding.NotificationService.ScheduleLocalNotification(_notification);
	}
	
	public void exit () {
		if(statics.userOptions.DEVISE != "WEB")
		{
			// Create notification

			int    sec  = ((statics.userInfo.maxFlag/5)*10)*(60);
			
			if(transform.Find("CheckboxControl").gameObject.GetComponent<tk2dUIToggleControl>().IsOn)
			{
				string notificationID = ScheduleLocalNotification(CreateNotification(sec, VoxelBusters.NativePlugins.eNotificationRepeatInterval.NONE));
				m_scheduledNotificationIDList.Add(notificationID);
			}else{
				
			}
		}
		// The window is removed on every platform, whether or not a reminder was scheduled.
		GameObject.Find("gameMC/coreGame").GetComponent<coreGame>().removeShopInGame();
	}
	//!NOTIFICATION
	
	
	
	//SHOP

	public void buyFlag () {
		// The waiting window shown here is closed by buyResponse through destroy_miniWindBay
		// before the result is handled.
		GameObject.Find("/CrossAndSoc").GetComponent<crossAndSoc>().bankWaiting();
		GameObject.Find("/mainCore").GetComponent<apiScript>().buyNEW("150_pins_shop",new apiScript.delegate_buy(buyResponse));
	}
	public void buyResponse (string status,string id,string message) {
		
		statics _statics = GameObject.Find("/mainCore").GetComponent<statics>();;
		crossAndSoc _cs	 = GameObject.Find("/CrossAndSoc").GetComponent<crossAndSoc>();
		_cs.destroy_miniWindBay();
		
		// A completed status grants 150 flags only when the product id matches; a completed
		// purchase with another id only closes the waiting window.
		if(status.Equals("completed"))
		{
			if(id.Equals("150_pins_shop"))
			{
				_statics.flag_plus(150);
				_cs.bankPinsSuccees("pins_shop","150",id,_statics.money_price[4],message);
			}
		}else{
			
			// On failure the id decides whether the coin or the pin failure dialog appears, and
			// the error is then reported with money_price[4] whatever the id.
			if(id.Equals("250_coins_shop") || id.Equals("1500_coins_shop") || id.Equals("3000_coins_shop") || id.Equals("7000_coins_shop"))
			{
				_cs.bankCoinsFailed();
			}else{
				_cs.bankPinsFailed();
			}
			_cs.error_add(status,string.Empty,id,_statics.money_price[4],message);
		}
		
	}

}
