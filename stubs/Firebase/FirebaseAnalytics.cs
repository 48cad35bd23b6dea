// Stand-in for Firebase Analytics: it keeps every logged event, user property and screen where the
// host and tests can read them (and watch the events arrive), and refuses the names Firebase refuses (1-40 letters, digits or
// underscores, starting with a letter, no firebase_/google_/ga_ prefix; 24 for user properties).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace Firebase.Analytics
{
    public class Parameter
    {
        public readonly string name;
        public readonly object value;

        public Parameter(string parameterName, string parameterValue)
        {
            name = parameterName;
            value = parameterValue;
        }

        public Parameter(string parameterName, long parameterValue)
        {
            name = parameterName;
            value = parameterValue;
        }

        public Parameter(string parameterName, double parameterValue)
        {
            name = parameterName;
            value = parameterValue;
        }
    }

    public class AnalyticsEvent
    {
        public readonly string name;
        public readonly Parameter[] parameters;

        public AnalyticsEvent(string name, Parameter[] parameters)
        {
            this.name = name;
            this.parameters = parameters;
        }
    }

    public static class FirebaseAnalytics
    {
        public const string EventAppOpen = "app_open";

        public static readonly ObservableCollection<AnalyticsEvent> events = new ObservableCollection<AnalyticsEvent>();
        public static readonly Dictionary<string, string> userProperties = new Dictionary<string, string>();

        public static void LogEvent(string name)
        {
            LogEvent(name, new Parameter[0]);
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void LogEvent(string name, string parameterName, int parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, (long)parameterValue));
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            // Only the name rules are checked here, so reserved event names that Firebase refuses,
            // such as session_start or first_open, are kept as if valid.
            if (!IsValidName(name, 40))
            {
                Debug.LogWarning("Firebase Analytics: invalid event name '" + name + "', event dropped.");
                return;
            }
            foreach (Parameter parameter in parameters)
            {
                if (!IsValidName(parameter.name, 40))
                {
                    Debug.LogWarning("Firebase Analytics: invalid parameter name '" + parameter.name + "', event " + name + " dropped.");
                    return;
                }
            }
            // Neither the parameter count nor string value lengths are limited here, while
            // Firebase allows at most 25 parameters per event and 100 characters per string value.
            events.Add(new AnalyticsEvent(name, (Parameter[])parameters.Clone()));
        }

        /// <summary>
        /// A null value removes the property.
        /// </summary>
        public static void SetUserProperty(string name, string property)
        {
            if (!IsValidName(name, 24))
            {
                Debug.LogWarning("Firebase Analytics: invalid user property name '" + name + "'.");
                return;
            }
            if (property == null)
            {
                userProperties.Remove(name);
            }
            else
            {
                // A value of any length is kept here, while Firebase limits user property values
                // to 36 characters.
                userProperties[name] = property;
            }
        }

        /// <summary>
        /// Logs the screen_view event Firebase records for the current screen.
        /// </summary>
        public static void SetCurrentScreen(string screenName, string screenClass)
        {
            events.Add(new AnalyticsEvent("screen_view", new[]
            {
                new Parameter("firebase_screen", screenName),
                new Parameter("firebase_screen_class", screenClass)
            }));
        }

        private static bool IsValidName(string name, int maxLength)
        {
            if (string.IsNullOrEmpty(name) || name.Length > maxLength || !IsAsciiLetter(name[0])
                || name.StartsWith("firebase_") || name.StartsWith("google_") || name.StartsWith("ga_"))
            {
                return false;
            }
            foreach (char c in name)
            {
                if (!IsAsciiLetter(c) && !(c >= '0' && c <= '9') && c != '_')
                {
                    return false;
                }
            }
            return true;
        }

        private static bool IsAsciiLetter(char c)
        {
            return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z');
        }
    }
}
