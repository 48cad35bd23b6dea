// Stand-in for the AppsFlyer Unity plugin (legacy static API): it keeps every rich event where
// the host and tests can read them.
using System.Collections.Generic;

public static class AppsFlyer
{
    public static readonly List<KeyValuePair<string, Dictionary<string, string>>> events = new List<KeyValuePair<string, Dictionary<string, string>>>();

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        events.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName,
            eventValues != null ? new Dictionary<string, string>(eventValues) : new Dictionary<string, string>()));
    }
}
