/*
 * Asset data for level-completion rewards: material rewards, a base coin amount with per-mode
 * ratios and a bonus, level lists for each fragment type, and ship grants each tied to an unlock
 * level, mode and aircraft type.
 */
using System;
using UnityEngine;
using SkyForce;
using System.Collections.Generic;
using Sirenix.OdinInspector;

[CreateAssetMenu(fileName = "Reward Level", menuName = "SkyForce/Reward Level")]
public class RewardCompleteLevel : ScriptableObject
{
	public List<RewardMaterial> listRewardMaterial;

	public int coinBase;
	public float[] ratioCoinMode;
	public int coinBonus;

	[Header("Level Frag Linnet")]
	// level unlock frag linnet
	public List<int> listLvlFragLinnet;
	[Header("Level Frag Lack")]
	public List<int> listLvlFragLack;
	[Header("Level Frag Eagle")]
	public List<int> listLvlFragEagle;

	public List<RewardReceiveShip> listLvlReceiveShip;
}

/// <summary>
/// Serializable so that each entry can be edited inside the asset's list.
/// </summary>
[Serializable]
public class RewardReceiveShip
{
	public int lvlUnlock;
	public TypeMode typeMode;
	public TypeAircraft idAirCraft;
}
