/*
 * Turns each game event into a category, action and label triple and passes it to the
 * GoogleAnalyticsV4 instance. Item, show and plain events use the loaded scene name as label, and
 * unlock events use the pay type.
 */
using UnityEngine;

/// <summary>
/// The game's analytics events, handed on to Google Analytics when it is present.
/// </summary>
public static class AnalyticsEvent {

	public static void LogUnlockItemClickEvent(string item, string payType)
	{
		Send("Unlock Item Click", item, payType);
	}

	public static void LogUnlockItemSuccessEvent(string item, string payType)
	{
		Send("Unlock Item Success", item, payType);
	}

	public static void LogUnlockGameModeClick(string mode, string payType)
	{
		Send("Unlock Game Mode Click", mode, payType);
	}

	public static void LogItemClickEvent(string item)
	{
		Send("Item Click", item, Application.loadedLevelName);
	}

	public static void LogItemShowEvent(string item)
	{
		Send("Item Show", item, Application.loadedLevelName);
	}

	public static void LogEvent(string eventName)
	{
		Send("Event", eventName, Application.loadedLevelName);
	}

	/// <summary>
	/// When GoogleAnalyticsV4.instance is missing, the event is dropped without error; the value
	/// argument is always 0.
	/// </summary>
	static void Send(string category, string action, string label)
	{
		if (GoogleAnalyticsV4.instance)
		{
			GoogleAnalyticsV4.instance.LogEvent(category, action, label, 0);
		}
	}
}
