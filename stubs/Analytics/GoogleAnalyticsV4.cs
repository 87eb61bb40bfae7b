// Stand-in for the Google Analytics plug-in: events are logged.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    static GoogleAnalyticsV4 current;

    // Created on first access and kept across scene loads.
    public static GoogleAnalyticsV4 instance
    {
        get
        {
            if (current == null)
            {
                var go = new GameObject("GoogleAnalyticsV4");
                DontDestroyOnLoad(go);
                current = go.AddComponent<GoogleAnalyticsV4>();
            }
            return current;
        }
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log("Analytics event " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
    }
}
