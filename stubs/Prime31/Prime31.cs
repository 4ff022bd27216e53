// Stand-ins for the Prime31 ad, analytics and billing plug-ins: they show nothing and print one
// line a call. Billing always answers unpaid.
using System;

public enum AdMobAndroidAd { Banner, SmartBanner }

public static class AdMobAndroid
{
	public static void requestInterstital(string unitId) { Console.WriteLine("ads: interstitial requested"); }
	public static void createBanner(AdMobAndroidAd type, float x, float y) { Console.WriteLine("ads: banner shown at " + x + ", " + y); }
	public static void hideBanner(bool hide) { Console.WriteLine(hide ? "ads: banner hidden" : "ads: banner shown"); }
	public static float getScreenDensity() { return 1f; }
}

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool initializeInAppPurchases, bool enableTestAds) { Console.WriteLine("analytics: session started"); }
	public static void logEvent(string eventName) { Console.WriteLine("analytics: event " + eventName); }
}

public static class GoogleIAB
{
	public static void purchaseProduct(string sku) { Console.WriteLine("billing: " + sku + " not purchased"); }
}
