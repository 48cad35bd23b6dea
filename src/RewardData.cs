/*
 * Serializable reward tables that hold int arrays for materials and coins.
 */
using System;
using UnityEngine;

[Serializable]
public class RewardMaterial { public int[] numberGears, numberNuts, numberGass; }
[Serializable]
public class RewardCoin { public int[] coinsFirst, coinsReplay; }
