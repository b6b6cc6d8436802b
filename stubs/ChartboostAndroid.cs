// Stand-in for the ad network's Unity plug-in; the network can't be had here. It caches one
// interstitial per location at once, unless a test sets noAds, and shows a cached one as a line.
using System.Collections.Generic;
using UnityEngine;

public static class ChartboostAndroid
{
	// Set by a test: the network has no ad to cache.
	public static bool noAds;
	public static int shown;
	public static HashSet<string> cached = new HashSet<string>();

	public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
	{
	}

	public static void setImpressionsUseActivities(bool impressionsUseActivities)
	{
	}

	public static void cacheInterstitial(string location)
	{
		if (!noAds)
			cached.Add(location);
	}

	public static bool hasCachedInterstitial(string location)
	{
		return cached.Contains(location);
	}

	public static void showInterstitial(string location)
	{
		if (cached.Remove(location))
		{
			shown++;
			Debug.Log("Interstitial shown at " + location);
		}
	}
}
