using UnityEngine;
using SkyForce;

/// <summary>
/// The player's saved progress, kept in PlayerPrefs.
/// </summary>
public class PlayerDataManager : Singleton<PlayerDataManager>
{
    public int GetSkinShip(int idShip)
    {
        return PlayerPrefs.GetInt("SkinShip_" + idShip, 0);
    }

    public int GetCurrentLevelShipUpgrade(int idShip)
    {
        return PlayerPrefs.GetInt("ShipUpgrade_" + idShip, 0);
    }

    /// <summary>
    /// Negative is locked, 0 to 2 is the next mode to play, 3 or more is completed. Boss 0 starts
    /// unlocked.
    /// </summary>
    public int GetLevelBoss(int typeBoss)
    {
        return PlayerPrefs.GetInt("LevelBoss_" + typeBoss, typeBoss == 0 ? 0 : -1);
    }

    public void SaveLevelBoss(int typeBoss, int level)
    {
        PlayerPrefs.SetInt("LevelBoss_" + typeBoss, level);
    }

    public int GetLevelReached()
    {
        return PlayerPrefs.GetInt("LevelReached", 1);
    }

    public void SaveLevelReached(int level)
    {
        PlayerPrefs.SetInt("LevelReached", level);
    }

    public int GetStarMode(int level, TypeMode mode)
    {
        return PlayerPrefs.GetInt("Star_" + level + "_" + (int)mode, 0);
    }

    /// <summary>
    /// Keeps the best result: a lower star count leaves the stored one.
    /// </summary>
    public void SaveStarMode(int level, TypeMode mode, int star)
    {
        PlayerPrefs.SetInt("Star_" + level + "_" + (int)mode, Mathf.Max(star, GetStarMode(level, mode)));
    }

    public int GetProgressStarReward()
    {
        return PlayerPrefs.GetInt("ProgressStarReward", 0);
    }

    public void SaveProgressStarReward(int progress)
    {
        PlayerPrefs.SetInt("ProgressStarReward", progress);
    }

    /// <summary>
    /// Empty until the first daily reset stores DateTime.Now.ToString().
    /// </summary>
    public string GetTimeLoginReceiveFragShip()
    {
        return PlayerPrefs.GetString("TimeLoginReceiveFragShip", string.Empty);
    }

    public void SetTimeLoginReceiveFragShip(string time)
    {
        PlayerPrefs.SetString("TimeLoginReceiveFragShip", time);
    }

    /// <summary>
    /// index is the frag slot 0 to 2 of the level.
    /// </summary>
    public int GetNumberReceiveFragShip(int lvl, int index)
    {
        return PlayerPrefs.GetInt("ReceiveFragShip_" + lvl + "_" + index, 0);
    }
}
