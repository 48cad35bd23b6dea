using System.Collections.Generic;

/// <summary>
/// hp0, hp1 and hp5 multiply enemy hp in PvP, Endless and Boss mode. listStarZone[z] is the star
/// total needed to pass zone z (zero-based).
/// </summary>
public class GeneralConfig
{
    public float hp0 = 1f;
    public float hp1 = 1f;
    public float hp5 = 1f;
    public int lvlBossMode;
    public int lvlEndlessMode;
    public List<int> listStarZone = new List<int>();

    /// <summary>
    /// Zones past the end of the list need the last entry's stars.
    /// </summary>
    public int GetStar(int zone)
    {
        if (listStarZone == null || listStarZone.Count == 0 || zone < 0)
        {
            return 0;
        }
        return listStarZone[zone < listStarZone.Count ? zone : listStarZone.Count - 1];
    }
}
