/// <summary>
/// Level states; LOCK is 0, the default value of the enum.
/// </summary>
public enum StatusLevelMobeBoss
{
    LOCK,
    UNLOCK,
    COMPLETE
}
