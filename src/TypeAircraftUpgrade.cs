/// <summary>
/// Same names and order as TypeAircraft, so int values match one-to-one.
/// </summary>
public enum TypeAircraftUpgrade
{
    NormalAircraft,
    LinnetAircraft,
    LarkAircraft,
    SwallowAircraft,
    EagleAircraft,
    DarkBatAircraft
}
