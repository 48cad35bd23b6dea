/// <summary>
/// Wave bullet kinds; Normal is the only one defined.
/// </summary>
public enum TypeWaveBullet
{
    Normal
}
