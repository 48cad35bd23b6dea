/*
 * Loads the PvP config lazily from the pvp_config text asset on first get and caches it; the
 * setter replaces the cached value.
 */
using Newtonsoft.Json;
using SkyForce;
using UnityEngine;

public static class ServerConfig
{
    private static PVPConfig pvpConfig;

    /// <summary>
    /// Loaded once from the pvp_config asset (data/pvp_config.json).
    /// </summary>
    public static PVPConfig PvpConfig
    {
        get
        {
            if (pvpConfig == null)
            {
                TextAsset asset = Resources.Load<TextAsset>("pvp_config");
                pvpConfig = asset != null ? JsonConvert.DeserializeObject<PVPConfig>(asset.text) : new PVPConfig();
            }
            return pvpConfig;
        }
        // Storing null makes the next get load the asset again.
        set { pvpConfig = value; }
    }
}
