/*
 * Holds the icon and quantity label of one gift entry for other code to fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementGift : MonoBehaviour
{
    public Image imgIcon;
    public Text txtQuantity;
}
