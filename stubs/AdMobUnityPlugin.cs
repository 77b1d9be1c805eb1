// Stand-in for the AdMob ad plugin: no ads are served; it only keeps whether ads were last asked to
// show, for the host to read. See README.md.
public static class AdMobUnityPlugin
{
	public static bool adsShown;
	public static void ShowAds() { adsShown = true; }
	public static void HideAds() { adsShown = false; }
}
