/// <summary>
/// Popup button styles; Blue is the only one defined.
/// </summary>
public enum TypeButtonPopup
{
    Blue
}
