/// <summary>
/// Base of the menu popups; they open and close through UICanvas.Show.
/// </summary>
public class UIPopup : UICanvas
{
}
