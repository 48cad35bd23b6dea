/*
 * Explosion effect kinds; ShipController spawns EffectE_xploision_Enemy_Sky3 when its hp reaches
 * zero.
 */
namespace SkyForce
{
    public enum TypeEffectExploision
    {
        EffectE_xploision_Enemy_Sky1,
        EffectE_xploision_Enemy_Sky2,
        EffectE_xploision_Enemy_Sky3,
        EffectE_xploision_Enemy_Water2,
        EffectE_xploision_Rocket,
        Effect_Exploision_Bullet
    }
}
