/// <summary>
/// Server config filled by ServerConfigManager, which ensures genaralConfig is non-null.
/// </summary>
public class ServerConfigData
{
    public GeneralConfig genaralConfig;
}
