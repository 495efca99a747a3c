// Stands in for the Vungle ads plug-in: an ad "plays" at once (printed) and onAdEndedEvent is raised.
using System;
using UnityEngine;

public static class Vungle
{
	static bool initialized;

	public static event Action onAdEndedEvent;

	public static void init(string androidAppId, string iosAppId)
	{
		initialized = true;
		Engine.Log("Vungle: init " + iosAppId);
	}

	public static bool isAdvertAvailable()
	{
		// True after init, unlike Vungle, which needs a ready ad.
		return initialized;
	}

	public static void playAd(bool incentivized, string user)
	{
		Engine.Log("Vungle: ad played" + (incentivized ? " (incentivized)" : ""));
		if (onAdEndedEvent != null) onAdEndedEvent();
	}
}
