/// <summary>
/// Currencies; same three kinds in the same order as TypeShopItem.
/// </summary>
public enum TypeMoney
{
    Coin,
    Diamond,
    Pvp_Coin
}
