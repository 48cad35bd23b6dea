/// <summary>
/// Order matters: the maps from FIRE_1 on use tiled backgrounds (MapController compares with it).
/// </summary>
public enum TypeMap
{
    SEA_1,
    SEA_2,
    DESERT_1,
    ICE_1,
    FIRE_1,
    FIRE_2
}
