using BrivaNix;

/// <summary>
/// The War mode lobby; MapLoader hands it the session info from the BrivaNix server before
/// showing it.
/// </summary>
public class War_Lobby : SingletonUICanvas<War_Lobby>
{
    public WarSessionInfo sessionInfo;
}
