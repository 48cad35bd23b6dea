/// <summary>
/// Nine gift kinds, from Coin at 0 to Frag_Eagle at 8.
/// </summary>
public enum TypeGift
{
    Coin,
    MaterialGear,
    Nut,
    Gas,
    PvPCoin,
    DarkBat,
    Frag_Linnet,
    Frag_Lark,
    Frag_Eagle
}
