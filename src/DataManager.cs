/// <summary>
/// InstallVersion is the app version the game was first installed with; Analytics sends its
/// version-gated events only for installs of version 87. It stays 0 until the app sets it.
/// </summary>
public static class DataManager
{
    public static int InstallVersion;
}
