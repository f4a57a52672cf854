// Stand-in for the device's store, share sheet and notifications (the native-plugins package:
// NPBinding, NPSettings, VoxelBusters.NativePlugins). A plain stand-in: the product request
// answers with Resources/NPSettings.json's products and prices; every purchase answers unpaid (a
// failed transaction) unless a test's own call sets the next answer; sharing reports closed; a
// scheduled notification prints its fire date and text and returns an id.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using VoxelBusters.NativePlugins;

public static class NPBinding {
	public static readonly BillingService Billing = new BillingService();
	public static readonly SharingService Sharing = new SharingService();
	public static readonly NotificationServiceBinding NotificationService = new NotificationServiceBinding();
}

public static class NPSettings {
	public static class Billing {
		static BillingProduct[] products;
		public static BillingProduct[] Products {
			get {
				if (products == null) {
					JsonElement json = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "NPSettings.json"))).RootElement;
					products = json.GetProperty("products").EnumerateArray()
						.Select(p => new BillingProduct { ProductIdentifier = p.GetProperty("id").GetString(), LocalizedPrice = p.GetProperty("price").GetString() }).ToArray();
				}
				return products;
			}
		}
		public static class Android {
			public static string PublicKey = "";
		}
	}
}

namespace VoxelBusters.NativePlugins {

	public enum eBillingTransactionState { PURCHASED, FAILED }
	public enum eShareOptions { }
	public enum eShareResult { CLOSED }
	public enum NotificationType { Alert }
	public enum eNotificationRepeatInterval { NONE }

	public class BillingProduct {
		public string ProductIdentifier;
		public string LocalizedPrice;
	}

	public class BillingTransaction {
		public string ProductIdentifier;
		public eBillingTransactionState TransactionState;
		public string Error;
	}

	public static class Billing {
		public static Action<IList> TransactionFinishedEvent;
		public static Action<IList, string> BillingProductsRequestFinishedEvent;
		public static Action<BillingProduct[], string> DidFinishProductsRequestEvent;
		public static Action<BillingTransaction[], string> DidReceiveTransactionInfoEvent;
		/// The answer to the next purchase; only a test's own call sets it, and it falls back to
		/// unpaid once used.
		public static eBillingTransactionState nextAnswer = eBillingTransactionState.FAILED;
	}

	public class BillingService {
		/// Answers in the next frame with the products of NPSettings.json.
		public void RequestForBillingProducts(BillingProduct[] products) {
			Engine.Later(() => {
				Engine.Raise(Billing.BillingProductsRequestFinishedEvent, NPSettings.Billing.Products.ToList<BillingProduct>(), null);
				Engine.Raise(Billing.DidFinishProductsRequestEvent, NPSettings.Billing.Products, null);
			});
		}

		/// Answers in the next frame: unpaid, unless a test set the next answer.
		public void BuyProduct(string productIdentifier) {
			eBillingTransactionState answer = Billing.nextAnswer;
			Billing.nextAnswer = eBillingTransactionState.FAILED;
			Debug.Log("Store purchase " + productIdentifier + ": " + answer);
			BillingTransaction t = new BillingTransaction { ProductIdentifier = productIdentifier, TransactionState = answer, Error = answer == eBillingTransactionState.PURCHASED ? null : "not paid" };
			Engine.Later(() => Engine.Raise(Billing.TransactionFinishedEvent, new List<BillingTransaction> { t }));
		}

		public void RestoreCompletedTransactions() { }
		public bool IsProductPurchased(string productIdentifier) { return false; }
	}

	public class SharingService {
		/// The share sheet: reports closed in the next frame.
		public void ShareImage(string message, Texture2D texture, eShareOptions[] excludedOptions, Action<eShareResult> onCompletion) {
			Debug.Log("Share sheet: " + message);
			Engine.Later(() => onCompletion(eShareResult.CLOSED));
		}
	}

	public class NotificationServiceBinding {
		int ids;
		public void RegisterNotificationTypes(NotificationType types) { }
		public void RegisterForRemoteNotifications() { Debug.Log("Registered for remote notifications"); }
		public string ScheduleLocalNotification(CrossPlatformNotification notification) {
			string id = "notification-" + (++ids);
			Debug.Log("Notification " + id + " at " + notification.FireDate.ToString("yyyy-MM-dd HH:mm:ss") + ": " + notification.AlertBody);
			return id;
		}
	}

	public static class NotificationService {
		public static Action<string, string> DidFinishRegisterForRemoteNotificationEvent;
		public static Action<CrossPlatformNotification> DidLaunchWithLocalNotificationEvent;
		public static Action<CrossPlatformNotification> DidLaunchWithRemoteNotificationEvent;
		public static Action<CrossPlatformNotification> DidReceiveLocalNotificationEvent;
		public static Action<CrossPlatformNotification> DidReceiveRemoteNotificationEvent;
	}

	public class CrossPlatformNotification {
		public string AlertBody;
		public DateTime FireDate;
		public eNotificationRepeatInterval RepeatInterval;
		public IDictionary UserInfo;
		public iOSSpecificProperties iOSProperties;
		public AndroidSpecificProperties AndroidProperties;

		public class iOSSpecificProperties {
			public bool HasAction;
			public string AlertAction;
		}

		public class AndroidSpecificProperties {
			public string ContentTitle;
			public string TickerText;
			public string LargeIcon;
		}
	}
}
