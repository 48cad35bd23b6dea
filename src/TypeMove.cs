/// <summary>
/// Movement kinds; Path is 0, so it is the default value.
/// </summary>
public enum TypeMove
{
    Path,
    Straight
}
