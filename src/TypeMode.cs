/// <summary>
/// Difficulty modes with fixed values, Easy 0 up to Heroeic 2.
/// </summary>
public enum TypeMode
{
    Easy = 0,
    Normal = 1,
    Heroeic = 2
}
