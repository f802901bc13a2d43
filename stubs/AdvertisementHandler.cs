// Stand-in for the ad plug-in: no ads are fetched or drawn; showing and hiding print a line.
using System;

public static class AdvertisementHandler {
	public static void ShowAds () { Console.WriteLine ("ad shown"); }

	public static void HideAds () { Console.WriteLine ("ad hidden"); }
}
