// Stand-in for the Prime31 store plugins (Google Play billing, Amazon in-app purchasing) and the banner-ad calls that
// a purchase makes. No store is reached: billing answers as for a player who has paid nothing, so every purchase
// fails. The events are plain delegates: a success event is raised only by a test's own call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;
	}

	public class GoogleSkuInfo
	{
		public string productId;

		public override string ToString()
		{
			return "GoogleSkuInfo " + productId;
		}
	}

	public class AmazonItem
	{
		public string sku;
	}

	public class AmazonReceipt
	{
		public string sku;
	}

	public static class GoogleIABManager
	{
		public static Action billingSupportedEvent;
		public static Action<string> billingNotSupportedEvent;
		public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static Action<string> queryInventoryFailedEvent;
		public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static Action<GooglePurchase> purchaseSucceededEvent;
		public static Action<string, int> purchaseFailedEvent;
		public static Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static Action<string> consumePurchaseFailedEvent;
	}

	public static class AmazonIAPManager
	{
		public static Action itemDataRequestFailedEvent;
		public static Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
		public static Action<string> purchaseFailedEvent;
		public static Action<AmazonReceipt> purchaseSuccessfulEvent;
		public static Action purchaseUpdatesRequestFailedEvent;
		public static Action<List<string>, List<AmazonReceipt>> purchaseUpdatesRequestSuccessfulEvent;
		public static Action<bool> onSdkAvailableEvent;
		public static Action<string> onGetUserIdResponseEvent;
	}

	public static class GoogleIAB
	{
		/// <summary>
		/// Raises billingSupportedEvent at once and ignores the key. The real plugin binds to
		/// Google Play billing and answers later, possibly with billingNotSupportedEvent.
		/// </summary>
		public static void init(string publicKey)
		{
			GoogleIABManager.billingSupportedEvent?.Invoke();
		}

		/// <summary>
		/// Reports each sku as found and nothing as owned, without asking any store.
		/// </summary>
		public static void queryInventory(string[] skus)
		{
			GoogleIABManager.queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(), skus.Select(sku => new GoogleSkuInfo { productId = sku }).ToList());
		}

		// 1: the player did not pay.
		public static void purchaseProduct(string sku)
		{
			GoogleIABManager.purchaseFailedEvent?.Invoke(sku + " was not paid for, response ", 1);
		}

		public static void consumeProduct(string sku)
		{
			GoogleIABManager.consumePurchaseFailedEvent?.Invoke(sku + " is not owned");
		}
	}

	public static class AmazonIAP
	{
		public static void initiateItemDataRequest(string[] skus)
		{
			AmazonIAPManager.itemDataRequestFinishedEvent?.Invoke(new List<string>(), skus.Select(sku => new AmazonItem { sku = sku }).ToList());
		}

		/// <summary>
		/// Fails at once. The real plugin opens Amazon's purchase dialog.
		/// </summary>
		public static void initiatePurchaseRequest(string sku)
		{
			AmazonIAPManager.purchaseFailedEvent?.Invoke(sku + " was not paid for");
		}

		public static void Log(string message)
		{
			Debug.Log(message);
		}
	}

	public static class Utils
	{
		public static void logObject(IEnumerable list)
		{
			foreach (object item in list)
			{
				Debug.Log(item);
			}
		}
	}

	public static class EasyAmazonAdsManager
	{
		public static void HideBanner()
		{
			Debug.Log("Amazon banner hidden");
		}
	}

	public static class AdMobAndroid
	{
		public static void destroyBanner()
		{
			Debug.Log("AdMob banner destroyed");
		}
	}
}
