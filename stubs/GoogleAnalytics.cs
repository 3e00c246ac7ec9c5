// Stand-in for Google Analytics for Unity (v4): logging an event prints the hit with all its fields.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogEvent(EventHitBuilder builder)
    {
        // This only prints the hit; the real plugin sends it to Google Analytics.
        Debug.Log("Analytics" + builder.hit);
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        LogEvent(new EventHitBuilder().SetEventCategory(eventCategory).SetEventAction(eventAction).SetEventLabel(eventLabel).SetEventValue(value));
    }
}

public class EventHitBuilder
{
    internal string hit = "";

    public EventHitBuilder SetEventCategory(string eventCategory)
    {
        return Add("category", eventCategory);
    }

    public EventHitBuilder SetEventAction(string eventAction)
    {
        return Add("action", eventAction);
    }

    public EventHitBuilder SetEventLabel(string eventLabel)
    {
        return Add("label", eventLabel);
    }

    public EventHitBuilder SetEventValue(long eventValue)
    {
        return Add("value", eventValue.ToString());
    }

    public EventHitBuilder SetCustomMetric(int metricNumber, string value)
    {
        return Add("metric" + metricNumber, value);
    }

    EventHitBuilder Add(string field, string value)
    {
        hit += " " + field + "=" + value;
        return this;
    }
}
