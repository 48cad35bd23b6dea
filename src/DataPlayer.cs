using System;
using System.Collections.Generic;

/// <summary>
/// Fixed game settings, filled from data/ by the host.
/// </summary>
[Serializable]
public class DataPlayer
{
    public int MaxLevelMap;
    public int MaxLevelZone;
    public float distanceMagnet;
    public List<int> listLevelHaveBoxDevice = new List<int>();
    /// <summary>
    /// Indexed by (int)TypeItem.
    /// </summary>
    public List<int> listScoreItem = new List<int>();
    public int priceShield;
    public int priceBomb;
    public int pricePow;
    public int priceHp;
}
