/*
 * Holds the currency icon sprites and the shop, package and stars-box popup references that are
 * assigned in the Inspector.
 */
using UnityEngine;

public class PopupController : MonoBehaviour
{
	
	public Sprite iconCoin;
	public Sprite iconDiamon;
	public Sprite iconPvPCoin;
	public Sprite iconWarCoin;

	public PopUpShop popUpShop;
	public PopUpShopPackage popUpShopPackage;
	public PopupStarsBox popupStarsBox;
}
