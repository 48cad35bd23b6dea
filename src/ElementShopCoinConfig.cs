using System;
using SkyForce;

/// <summary>
/// One shop entry: what it sells, how many, and its price in which money.
/// </summary>
[Serializable]
public class ElementShopCoinConfig
{
    public TypeShopItem type;
    public int price;
    public int quantity;
    public TypeMoney typeMoney;
}
