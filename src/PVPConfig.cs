/*
 * A plain data holder for PvP settings, with no logic of its own.
 */
using UnityEngine;
using Newtonsoft.Json;
using System.Collections.Generic;
using SkyForce;

public class PVPConfig
{
	public int firstBonusPoint;
	public int deltaLevelShip;
	public int levelUnlock;
	public float probFake;
	public List<PVPConfigRewardItem> rewardList;
    /// <summary>
    /// Replay bounds come in two pairs, plain and U-suffixed.
    /// </summary>
    public float replayMin;
    public float replayMax;
    public float replayMinU;
    public float replayMaxU;
    /// <summary>
    /// One point config for each pairing of match size (1vs1, 1vs3) and currency (gold, diamond).
    /// </summary>
    public PointConfig p1vs1Gold;
    public PointConfig p1vs1Diamond;
    public PointConfig p1vs3Gold;
    public PointConfig p1vs3Diamond;
}
