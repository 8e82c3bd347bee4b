// Stand-in for the analytics service (UniversalAnalytics, Google Analytics): each report prints one line.
using UnityEngine;

public static class UniversalAnalytics
{
	public static void LogScreenView(string screenName)
	{
		Debug.Log("Analytics: screen " + screenName);
	}

	public static void LogEvent(string category, string action, string label, int value)
	{
		Debug.Log("Analytics: event " + category + " / " + action + " / " + label + " / " + value);
	}
}
