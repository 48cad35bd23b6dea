/// <summary>
/// Aircraft kinds; NormalAircraft is 0, DarkBatAircraft is 5.
/// </summary>
public enum TypeAircraft
{
    NormalAircraft,
    LinnetAircraft,
    LarkAircraft,
    SwallowAircraft,
    EagleAircraft,
    DarkBatAircraft
}
