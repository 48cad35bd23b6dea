/// <summary>
/// Attack kinds with fixed values: C is 0, X_GunSmall is 1.
/// </summary>
public enum TypeHand3Attack
{
    C = 0,
    X_GunSmall = 1
}
