/// <summary>
/// Popup title kinds; Attention is the only one defined.
/// </summary>
public enum TypeTitlePopup
{
    Attention
}
