/// <summary>
/// InstallVersion is the app version the game was first started with, kept in PlayerPrefs by
/// SpaceXServices; Analytics sends its version-gated events only for installs of version 87.
/// </summary>
public static class DataManager
{
    public const int Version = 87;

    public static int InstallVersion;
}
