/*
 * A plain data holder for war mode: unlock level, zones and rewards.
 */
using UnityEngine;
using Newtonsoft.Json;
using SkyForce;

public class WarConfig
{
	public int levelUnlock;
	public WarZoneItemConfig[] zones;
	public WarRewardItemConfig[] rewards;
}
