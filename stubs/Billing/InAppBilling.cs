// Stand-in for the store's in-app billing plugin, called by StoreManager. Not the plugin's code:
// nothing is ever charged. It answers unpaid: a purchase fails and a restore finds nothing.
// Only a test's own call can change that: PayNextPurchaseForTest makes the next purchase succeed
// once, OwnForTest sets what a restore returns, ResetForTest goes back to unpaid.
// Results are handed back at once. Each request is logged with Debug.Log.
using System;
using UnityEngine;

public static class InAppBilling
{
	static bool payNext;
	static string nextPurchaseData;
	static string nextSignature;
	static string[] owned = new string[0];

	// onResult(success, purchaseData, signature)
	public static void Purchase(string productId, Action<bool, string, string> onResult)
	{
		bool success = payNext;
		string data = success ? nextPurchaseData : null;
		string signature = success ? nextSignature : null;
		payNext = false;
		nextPurchaseData = null;
		nextSignature = null;
		Debug.Log("InAppBilling: purchase " + productId + (success ? " paid" : " failed"));
		if (onResult != null)
		{
			onResult(success, data, signature);
		}
	}

	// onRestored(owned product ids)
	public static void RestoreTransactions(Action<string[]> onRestored)
	{
		Debug.Log("InAppBilling: restore transactions (" + owned.Length + " owned)");
		if (onRestored != null)
		{
			onRestored((string[])owned.Clone());
		}
	}

	public static void PayNextPurchaseForTest(string purchaseData, string signature)
	{
		payNext = true;
		nextPurchaseData = purchaseData;
		nextSignature = signature;
	}

	public static void OwnForTest(params string[] productIds)
	{
		owned = productIds != null ? (string[])productIds.Clone() : new string[0];
	}

	public static void ResetForTest()
	{
		payNext = false;
		nextPurchaseData = null;
		nextSignature = null;
		owned = new string[0];
	}
}
