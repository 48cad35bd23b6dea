/*
 * Holds the background, icon and text of one in-game mission row so that they can be filled in
 * from outside.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementUIMissionIngame : MonoBehaviour
{
    public Image imgBG;
    public Image imgIcon;
    public Text txtContend;
}
