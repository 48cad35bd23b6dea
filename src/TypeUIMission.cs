/// <summary>
/// Three mission kinds; Kill_All_Enemy is 0, the default value.
/// </summary>
public enum TypeUIMission
{
    Kill_All_Enemy,
    Complete_Level_In_1_minute,
    Repair_All_BaseStation
}
