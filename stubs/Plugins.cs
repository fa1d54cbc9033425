// Stand-ins for the outside plug-ins: the motion blur image effect (no rendering here), the ad banner (its
// state kept and printed) and Google in-app billing (no store here: a purchase answers unpaid, through the
// failed event, unless a test's own call has set it paid).
using System;
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
	public float blurAmount;
}

public static class AdMobPlugin
{
	public static bool bannerShown;

	public static void ShowBannerView() { show(true); }
	public static void HideBannerView() { show(false); }
	static void show(bool shown)
	{
		bannerShown = shown;
		Console.WriteLine("banner: " + (shown ? "shown" : "hidden"));
	}
}

public static class GoogleIAB
{
	static bool paid;

	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	public static void setPaidForTest(bool value) { paid = value; }
	public static void purchaseProduct(string sku)
	{
		if (paid) purchaseSucceededEvent?.Invoke(sku);
		else purchaseFailedEvent?.Invoke("unpaid");
	}
}
