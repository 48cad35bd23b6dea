using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Holds the server config, read from the server_config asset (data/server_config.json) when the
/// instance is first reached.
/// </summary>
public class ServerConfigManager
{
    private static ServerConfigManager instance;

    public ServerConfigData Config;

    public static ServerConfigManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ServerConfigManager();
            }
            return instance;
        }
    }

    private ServerConfigManager()
    {
        TextAsset asset = Resources.Load<TextAsset>("server_config");
        Config = asset != null ? JsonConvert.DeserializeObject<ServerConfigData>(asset.text) : new ServerConfigData();
        if (Config.genaralConfig == null)
        {
            Config.genaralConfig = new GeneralConfig();
        }
    }
}
