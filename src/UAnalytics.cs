using System.Collections.Generic;
using UnityEngine.Analytics;

/// <summary>
/// Sends the game's custom events to Unity Analytics.
/// </summary>
public class UAnalytics : SA_Singleton<UAnalytics>
{
    public void CustomEvent(string eventName, Dictionary<string, object> attributes)
    {
        Analytics.CustomEvent(eventName, attributes);
    }
}
