/*
 * Reads and writes the player's name, currencies, boosters and menu choices directly through
 * PlayerPrefs keys and holds no fields of its own, so every get returns the last value set. Each
 * Add method goes through Add, which adds the signed amount to the stored int; coin and diamond
 * changes are also reported to Analytics according to their sign. The selected game mode, level
 * and difficulty are stored as ints and read back with defaults of Campaign, 1 and Easy. totalStar
 * is recomputed from PlayerDataManager on every read.
 */
using System;
using UnityEngine;
using SkyForce;

/// <summary>
/// The player's wallet, boosters and current selection, kept in PlayerPrefs so they survive the
/// scene change. A negative amount spends.
/// </summary>
[Serializable]
public class ProfileUser
{
    public string username
    {
        get { return PlayerPrefs.GetString("Username", "Player"); }
        set { PlayerPrefs.SetString("Username", value); }
    }

    /// <summary>
    /// Easy, Normal and Heroeic stars summed over every map level.
    /// </summary>
    public int totalStar
    {
        get
        {
            int total = 0;
            int maxLevel = Singleton<GameManager>.Instance.dataPlayer.MaxLevelMap;
            // Levels run from 1 up to and including MaxLevelMap; an unplayed level adds 0, since
            // each GetStarMode defaults to 0.
            for (int level = 1; level <= maxLevel; level++)
            {
                total += Singleton<PlayerDataManager>.Instance.GetStarMode(level, TypeMode.Easy)
                    + Singleton<PlayerDataManager>.Instance.GetStarMode(level, TypeMode.Normal)
                    + Singleton<PlayerDataManager>.Instance.GetStarMode(level, TypeMode.Heroeic);
            }
            return total;
        }
    }

    public GameMode GetCurrentGameModeSelect()
    {
        return (GameMode)PlayerPrefs.GetInt("CurrentGameModeSelect", (int)GameMode.Campaign);
    }

    public void SetCurrentGameModeSelect(GameMode mode)
    {
        PlayerPrefs.SetInt("CurrentGameModeSelect", (int)mode);
    }

    public bool IsPlayingPvp()
    {
        GameMode mode = GetCurrentGameModeSelect();
        // Pvp1vs3 counts here but not in IsPlayingPvp1vs1OrWar below.
        return mode == GameMode.Pvp1vs1 || mode == GameMode.Pvp1vs3 || mode == GameMode.War;
    }

    public bool IsPlayingPvp1vs1OrWar()
    {
        GameMode mode = GetCurrentGameModeSelect();
        return mode == GameMode.Pvp1vs1 || mode == GameMode.War;
    }

    public int GetCurrentLevelSelect()
    {
        return PlayerPrefs.GetInt("CurrentLevelSelect", 1);
    }

    public void SetCurrentLevelSelect(int level)
    {
        PlayerPrefs.SetInt("CurrentLevelSelect", level);
    }

    /// <summary>
    /// The chosen difficulty, a TypeMode value.
    /// </summary>
    public void SetCurrentModeSelect(int mode)
    {
        PlayerPrefs.SetInt("CurrentModeSelect", mode);
    }

    public int GetCurrentModeSelect()
    {
        return PlayerPrefs.GetInt("CurrentModeSelect", (int)TypeMode.Easy);
    }

    public int GetCoin() { return PlayerPrefs.GetInt("Coin", 0); }
    public int GetShield() { return PlayerPrefs.GetInt("Shield", 0); }
    public int GetBomb() { return PlayerPrefs.GetInt("Bomb", 0); }
    public int getNumberPow() { return PlayerPrefs.GetInt("Pow", 0); }
    public int getNumberBoosterHP() { return PlayerPrefs.GetInt("BoosterHp", 0); }

    public void AddCoin(int value, string source)
    {
        Add("Coin", value);
        // A zero amount logs nothing; a spend is logged as a positive amount, so AddCoin(-50,
        // source) logs 50 spent.
        if (value > 0)
            Analytics.LogCollectCoin(source, value);
        else if (value < 0)
            Analytics.LogSpentCoin(source, -value);
    }

    public void AddDiamond(int value, string source, bool isLog)
    {
        Add("Diamond", value);
        // With isLog false the balance still changes; only the Analytics report is skipped.
        if (!isLog)
            return;
        if (value > 0)
            Analytics.LogCollectDiamond(source, value);
        else if (value < 0)
            Analytics.LogSpentDiamond(source, -value);
    }

    public void AddShield(int n) { Add("Shield", n); }
    public void AddBomb(int n) { Add("Bomb", n); }
    public void AddPow(int n) { Add("Pow", n); }
    public void AddBoosterHp(int n) { Add("BoosterHp", n); }
    public void AddMaterialGear(int n) { Add("MaterialGear", n); }
    public void AddNut(int n) { Add("Nut", n); }
    public void AddGas(int n) { Add("Gas", n); }
    public void AddPvpMedal(int n) { Add("PvpMedal", n); }

    public void AddFragment(TypeAircraft type, int n)
    {
        // Each aircraft type has its own key built from its enum number, so type value 2 uses
        // Fragment_2.
        Add("Fragment_" + (int)type, n);
    }

    private static void Add(string key, int value)
    {
        // There is no lower bound, so spending more than is held stores a negative amount: 3 plus
        // -5 gives -2.
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + value);
    }
}
