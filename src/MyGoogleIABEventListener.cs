/*
 * Passes Google in-app billing results to the main scene's BillingComplete, with true on success,
 * false on failure and 3 in both cases; it subscribes in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class MyGoogleIABEventListener : MonoBehaviour
{
	void Start () {
		GoogleIAB.purchaseSucceededEvent += purchaseSucceeded;
		GoogleIAB.purchaseFailedEvent += purchaseFailed;
	}
	void OnDestroy () {
		GoogleIAB.purchaseSucceededEvent -= purchaseSucceeded;
		GoogleIAB.purchaseFailedEvent -= purchaseFailed;
	}
	void purchaseSucceeded (string sku) {
		GameManager.Instance.getMain().BillingComplete(true, 3);
	}
	void purchaseFailed (string error) {
		GameManager.Instance.getMain().BillingComplete(false, 3);
	}
}
