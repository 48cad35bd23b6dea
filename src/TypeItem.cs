/// <summary>
/// The int value indexes DataPlayer.listScoreItem and the item and text prefab lists; the order
/// follows the item classes of GameItems.cs, then the box device.
/// </summary>
public enum TypeItem
{
    Coin,
    Health,
    LevelPlus,
    Magnet,
    Shield,
    Pow,
    Pumpkin,
    BoxDevice
}
