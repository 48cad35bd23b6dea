/// <summary>
/// Five bosses; each int value is one less than its number.
/// </summary>
public enum TypeBoss
{
    Boss1,
    Boss2,
    Boss3,
    Boss4,
    Boss5
}
