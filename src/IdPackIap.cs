/// <summary>
/// Three pack ids, Pack1 to Pack3, numbered 0 to 2 in declaration order.
/// </summary>
public enum IdPackIap
{
    Pack1,
    Pack2,
    Pack3
}
