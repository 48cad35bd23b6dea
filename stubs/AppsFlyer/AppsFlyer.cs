// Stand-in for the AppsFlyer Unity plugin (legacy static API): it keeps every rich event where
// the host and tests can read them (and watch them arrive).
using System.Collections.Generic;
using System.Collections.ObjectModel;

public static class AppsFlyer
{
    public static readonly ObservableCollection<KeyValuePair<string, Dictionary<string, string>>> events = new ObservableCollection<KeyValuePair<string, Dictionary<string, string>>>();

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        events.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName,
            eventValues != null ? new Dictionary<string, string>(eventValues) : new Dictionary<string, string>()));
    }
}
