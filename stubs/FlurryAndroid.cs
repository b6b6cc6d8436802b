// Stand-in for the analytics plug-in; the service can't be had here. It keeps the session's
// events in order and logs each as a line.
using System.Collections.Generic;
using UnityEngine;

public static class FlurryAndroid
{
	// null until a session starts
	public static List<string> events;

	public static void onStartSession(string apiKey, bool initializeInUnityAndroid, bool enableCrashReporting)
	{
		events = new List<string>();
		Debug.Log("Analytics session started");
	}

	public static void logEvent(string eventName, bool isTimed)
	{
		events.Add(eventName);
		Debug.Log("Analytics event: " + eventName);
	}
}
