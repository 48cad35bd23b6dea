/*
 * VIP gift kinds; None is 0, the enum's default value.
 */
namespace SkyForce
{
    public enum TypeGiftVip
    {
        None,
        Rare_Chests,
        Linnet_Cards,
        Lark_Cards,
        Swallow_Cards,
        Eagle_cards,
        Epic_Chests
    }
}
