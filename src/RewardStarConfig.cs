/*
 * An Inspector-editable asset that holds star-reward numbers: the base star and diamond amounts,
 * two next-star values and a next-diamond value.
 */
using UnityEngine;
using Sirenix.OdinInspector;

[CreateAssetMenu(fileName = "RewardStarConfig", menuName = "SkyForce/RewardStarConfig")]
public class RewardStarConfig : SerializedScriptableObject
{
    public int numStarRewardBase;
    public int numDiamondRewardBase;
    public int starNext1;
    public int starNext2;
    public int diamondNext;
}
