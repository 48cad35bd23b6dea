/*
 * A plain data holder for a popup's type, title text, icon and body content.
 */
using UnityEngine;

public class DataElementPopupInfoConfig
{
	public TypeTitleInfo typePopup;

	public string txtTitle;

	public Sprite imgIcon;

	public string content;
}
