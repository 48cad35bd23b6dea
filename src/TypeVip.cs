/*
 * VIP levels Vip0 to Vip6; each int value equals its number.
 */
namespace SkyForce
{
    public enum TypeVip
    {
        Vip0,
        Vip1,
        Vip2,
        Vip3,
        Vip4,
        Vip5,
        Vip6
    }
}
