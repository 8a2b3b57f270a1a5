// Stand-in for the ad network that the game shows its banner and full-screen ads from: no ads are
// shown; it keeps whether the banner is up and prints each call.
using System;

public static class Ads {
	public static bool bannerUp;

	public static void Init () { Console.WriteLine ("Ads: init"); }
	public static void ShowBanner () { bannerUp = true; Console.WriteLine ("Ads: banner up"); }
	public static void CloseBanner () { bannerUp = false; Console.WriteLine ("Ads: banner closed"); }
	public static void ShowFullScreen () { Console.WriteLine ("Ads: full-screen ad"); }
}
