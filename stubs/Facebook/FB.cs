// Stand-in for the Facebook SDK for Unity (Facebook.Unity.FB): Init completes on the next engine
// frame; app events logged after that are kept where the host and tests can read them (and watch
// them arrive).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace Facebook.Unity
{
    public class AppEvent
    {
        public readonly string logEvent;
        public readonly float? valueToSum;
        public readonly Dictionary<string, object> parameters;

        public AppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters)
        {
            this.logEvent = logEvent;
            this.valueToSum = valueToSum;
            this.parameters = parameters;
        }
    }

    public static class FB
    {
        public static readonly ObservableCollection<AppEvent> appEvents = new ObservableCollection<AppEvent>();

        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// Initializes on the next frame, then calls onInitComplete; calling it again when already
        /// initialized only calls onInitComplete (on the next frame too).
        /// </summary>
        public static void Init(Action onInitComplete = null)
        {
            Action deliver = null;
            deliver = delegate
            {
                Engine.OnFrame -= deliver;
                IsInitialized = true;
                if (onInitComplete != null)
                {
                    onInitComplete();
                }
            };
            Engine.OnFrame += deliver;
        }

        /// <summary>
        /// Before Init has completed the event is refused with an error, as the SDK does.
        /// </summary>
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            if (!IsInitialized)
            {
                Debug.LogError("FB.LogAppEvent: FB.Init() has not completed; event " + logEvent + " dropped.");
                return;
            }
            appEvents.Add(new AppEvent(logEvent, valueToSum, parameters != null ? new Dictionary<string, object>(parameters) : new Dictionary<string, object>()));
        }
    }
}
