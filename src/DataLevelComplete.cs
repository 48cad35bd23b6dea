using System;
using System.Collections.Generic;

/// <summary>
/// What the level reports when it ends; eItem logs the PvP item pickups.
/// </summary>
[Serializable]
public class DataLevelComplete
{
    public List<EventItem> eItem = new List<EventItem>();
}
