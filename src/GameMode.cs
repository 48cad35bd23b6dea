/// <summary>
/// Play modes; GameController loads and saves Campaign, Endless and BossMode runs differently.
/// </summary>
public enum GameMode
{
    Campaign,
    Endless,
    BossMode,
    EventHalloween,
    Pvp1vs1,
    Pvp1vs3,
    War
}
