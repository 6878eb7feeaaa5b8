// Stand-in for the AdMob plug-in: it shows no ad, it only prints that an interstitial was asked for.
public static class admobdemo {
	public static void ShowInterstitial () {
		System.Console.WriteLine ("Interstitial asked for (no ad is shown here)");
	}
}
