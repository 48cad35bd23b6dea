using System.Collections.Generic;
using Firebase.RemoteConfig;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Remote config flags. The defaults (data/remote_config.json, an object of key -> value) are
/// handed to Firebase Remote Config on first use; values are then read from it.
/// </summary>
public static class RocketRemoteConfig
{
    private static bool isSetDefaults;

    public static ConfigValue GetConfig(string key)
    {
        if (!isSetDefaults)
        {
            isSetDefaults = true;
            TextAsset asset = Resources.Load<TextAsset>("remote_config");
            if (asset != null)
            {
                FirebaseRemoteConfig.SetDefaults(JsonConvert.DeserializeObject<Dictionary<string, object>>(asset.text));
            }
        }
        return FirebaseRemoteConfig.GetValue(key);
    }
}
