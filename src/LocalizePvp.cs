/// <summary>
/// Localization keys of the PvP and War messages, resolved through Localization.Get.
/// </summary>
public static class LocalizePvp
{
    public static string cannot_connect = "cannot_connect";
    public static string cannot_connect_try_again = "cannot_connect_try_again";
    public static string no_internet = "no_internet";
    public static string check_internet_try_again = "check_internet_try_again";
}
