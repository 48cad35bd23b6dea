/// <summary>
/// Path kinds; Normal is the only one defined.
/// </summary>
public enum TypePath
{
    Normal
}
