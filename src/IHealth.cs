/// <summary>
/// Anything a bullet or a bomb can damage.
/// </summary>
public interface IHealth
{
    void HP(float atk, bool _isDamagePerSecond = false, object obj = null);
}
