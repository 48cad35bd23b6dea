/// <summary>
/// SplineAnimator.Init takes it as an optional argument, defaulting to None.
/// </summary>
public enum TypeBattleBreak
{
    None
}
