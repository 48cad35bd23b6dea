// Stand-in for Firebase Remote Config: values come from the defaults the app sets (no fetch);
// a key without a default reads as the empty static value.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Firebase.RemoteConfig
{
    public struct ConfigValue
    {
        private readonly string value;

        public ConfigValue(string value)
        {
            this.value = value;
        }

        public string StringValue
        {
            get { return value ?? string.Empty; }
        }

        /// <summary>
        /// "true", "1", "yes", "y", "on" read true; "false", "0", "no", "n", "off" and "" read false
        /// (any case); anything else throws FormatException, as in Firebase.
        /// </summary>
        public bool BooleanValue
        {
            get
            {
                switch (StringValue.Trim().ToLowerInvariant())
                {
                    case "true": case "1": case "yes": case "y": case "on":
                        return true;
                    case "false": case "0": case "no": case "n": case "off": case "":
                        return false;
                }
                throw new FormatException("ConfigValue '" + StringValue + "' is not a boolean.");
            }
        }
    }

    public static class FirebaseRemoteConfig
    {
        private static readonly Dictionary<string, string> defaults = new Dictionary<string, string>();

        /// <summary>
        /// Replaces all defaults. Values are kept as strings (booleans as "true"/"false", numbers
        /// in invariant culture).
        /// </summary>
        public static void SetDefaults(IDictionary<string, object> defaultValues)
        {
            defaults.Clear();
            if (defaultValues == null)
            {
                return;
            }
            foreach (KeyValuePair<string, object> pair in defaultValues)
            {
                object v = pair.Value;
                defaults[pair.Key] = v is bool ? ((bool)v ? "true" : "false")
                    : v is IFormattable ? ((IFormattable)v).ToString(null, CultureInfo.InvariantCulture)
                    : v != null ? v.ToString() : string.Empty;
            }
        }

        public static ConfigValue GetValue(string key)
        {
            string value;
            return new ConfigValue(key != null && defaults.TryGetValue(key, out value) ? value : string.Empty);
        }
    }
}
