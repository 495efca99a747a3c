// Stand-in for Unity Ads (UnityEngine.Advertisements): ready once initialised; Show prints the zone and reports the ad as watched to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize(string appId, bool testMode) { initialized = true; }
		public static bool isReady() { return initialized; }
		public static void Show(string zoneId, ShowOptions options)
		{
			Engine.Log("ad: " + zoneId);
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
		internal static void Reset() { initialized = false; }
	}
}
