/// <summary>
/// Popup content kinds; None is 0, so it is the default value.
/// </summary>
public enum TypeContentPopup
{
    None,
    CommingSoon,
    UnlockZone,
    ConditionUnlockLevelBoss,
    ConditionUnlockPVP,
    ConditionUnlockBossMode,
    UnlockEndless,
    UnlockBossMode,
    NotiUnlockEndless,
    NotiUnlockPVP,
    Unlock_ModeEasy,
    Unlock_ModeNormal
}
