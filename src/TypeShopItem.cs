/// <summary>
/// Shop item kinds; same order as TypeMoney, so int values match.
/// </summary>
public enum TypeShopItem
{
    Coin,
    Diamond,
    PvpCoin
}
