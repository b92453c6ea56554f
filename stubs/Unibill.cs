// Stand-in for the Unibill billing SDK: no store can be reached, so a purchase answers unpaid. Only
// a test's own call sets testPays, and then the purchase completes.
using System;
using UnityEngine;

public static class Unibiller {
	internal static bool testPays;

	public static event Action<string> onPurchaseCompleted;

	public static void initiatePurchase (string purchasableId, string developerPayload) {
		Debug.Log ("Unibill: " + purchasableId + (testPays ? " bought" : " not paid"));
		if (testPays && onPurchaseCompleted != null) {
			onPurchaseCompleted (purchasableId);
		}
	}

	internal static void Reset () {
		testPays = false;
		onPurchaseCompleted = null;
	}
}
