using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Text by key from the localization asset (data/localization.json, an object of key -> text).
/// A key with no text is returned as it is.
/// </summary>
public static class Localization
{
    private static Dictionary<string, string> texts;

    public static string Get(string key)
    {
        if (key == null)
        {
            return string.Empty;
        }
        if (texts == null)
        {
            TextAsset asset = Resources.Load<TextAsset>("localization");
            texts = asset != null ? JsonConvert.DeserializeObject<Dictionary<string, string>>(asset.text) : new Dictionary<string, string>();
        }
        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }
}
