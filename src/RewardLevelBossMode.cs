/*
 * Boss-mode reward table: for each gift type, an array of counts indexed by mode, read by
 * ElementGiftBossMode.Setup.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using SkyForce;

[CreateAssetMenu(fileName = "RewardLevelBossMode", menuName = "SkyForce/Reward Level Boss Mode")]
public class RewardBossMode : SerializedScriptableObject
{
    public Dictionary<TypeGift, Items> dictReward;
}

[System.Serializable]
public class Items
{
    public int[] counts;
}
