/// <summary>
/// Info title kinds; Info is the only one defined.
/// </summary>
public enum TypeTitleInfo
{
    Info
}
