// Stand-in for the Google Analytics service, which is not rebuilt: it only logs.
public static class GoogleAnalytics
{
	public static void StartTracking() => UnityEngine.Debug.Log("GoogleAnalytics: tracking started");
}
