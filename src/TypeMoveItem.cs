/*
 * Kinds of moving item; only Diamond is defined.
 */
namespace SkyForce
{
    public enum TypeMoveItem
    {
        Diamond
    }
}
