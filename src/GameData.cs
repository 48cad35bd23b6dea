using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Counters of the level being played, and the cloud prefabs per zone (filled by the scene).
/// </summary>
[Serializable]
public class GameData
{
    public int coin;
    public int numEnemy;
    public int numEnemyDie;
    public int numStations;
    public int numBody;
    public int TotalEnemy;
    public int TotalStation;
    /// <summary>The enemy kinds that GetInfoPath counts in TotalEnemy.</summary>
    public HashSet<TypeEnemy> listTypeEnemyMission = new HashSet<TypeEnemy>();
    /// <summary>
    /// Squared distance within which items follow the ship; 4 means 2 units.
    /// </summary>
    public float distanceMax = 4f;
    public float pvpTimePlay;

    /// <summary>Indexed by zone; a zone past the end uses the last entry.</summary>
    public List<GameObject> listBGLevelCloud = new List<GameObject>();
    public List<GameObject> listCloudStartGame = new List<GameObject>();
    public List<GameObject> listCloudStartGameAlt = new List<GameObject>();
    public List<CloundController> listCloudIngame = new List<CloundController>();

    public GameObject GetBGLevelCloud(int zone)
    {
        return GetByZone(listBGLevelCloud, zone);
    }

    public GameObject GetCloudStartGame(int zone, bool isAlt = false)
    {
        return GetByZone(isAlt ? listCloudStartGameAlt : listCloudStartGame, zone);
    }

    public CloundController GetCloudIngame(int zone)
    {
        return GetByZone(listCloudIngame, zone);
    }

    /// <summary>
    /// The kill mission's target: every enemy counted in TotalEnemy.
    /// </summary>
    public int GetTotalEnemyMission()
    {
        return TotalEnemy;
    }

    private static T GetByZone<T>(List<T> list, int zone)
    {
        return list[Mathf.Clamp(zone, 0, list.Count - 1)];
    }
}
