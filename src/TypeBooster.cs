/// <summary>
/// Four booster kinds; as ints, Shield is 0 and Hp is 3.
/// </summary>
public enum TypeBooster
{
    Shield,
    Missle,
    Pow,
    Hp
}
