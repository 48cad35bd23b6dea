/// <summary>
/// An int kept XOR-masked in memory, so the plain amount is not stored as it is.
/// </summary>
public class IntProfile
{
    private const int Mask = 0x5A3C96E1;

    private int masked;

    public IntProfile(int value)
    {
        Value = value;
    }

    public int Value
    {
        get { return masked ^ Mask; }
        set { masked = value ^ Mask; }
    }
}
