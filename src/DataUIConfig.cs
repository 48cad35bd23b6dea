/*
 * Asset holding gameplay UI settings: backup costs and limits, pause-menu sprites, booster caps,
 * ship and currency icons, and pack data keyed by IAP id. It derives from Odin's
 * SerializedScriptableObject, which is what lets the dictionary be stored. Its one method picks a
 * ship icon from the player's skin state.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using SkyForce;

[CreateAssetMenu(fileName = "DataUI", menuName = "SkyForce/Data UI")]
public class DataUIConfig : SerializedScriptableObject
{
    [Header("NeedBackup")]
    public float timeBackup;
    public int[] pricesDiamonBackup;
    public float percentBackupVideo;
    public float percentBackupDiamon;
    public int maxBackup;

    [Header("Call For Backup")]
    public int priceDiamondRest;
    public int energyBackup;
    public int numberMax;

    [Header("Pause Game")]
    public Sprite[] spriteMusic;
    public Sprite[] spriteSFx;

    public int bombMax;
    public int shieldMax;

    public Sprite sprLoginFB;
    public Sprite sprLogOutFB;

    [Header("Sprite Ship")]
    public Sprite[] spriteSkinShip;
    public Sprite[] spriteShipEnable;
    public Sprite[] spriteShipDisable;

    public Sprite[] sprRareEnableShip;
    public Sprite sprRareDisableShip;

    [Header("UI Friends")]
    public int diamondClambFriend;
    public Sprite coin;
    public Sprite diamond;
    public Sprite coinLock;
    public Sprite diamondLock;
    public Sprite pvpCoin;
    public Sprite pvpCoinLock;

    [Header("UI Sale Main")]
    public List<Sprite> listSpriteSale;

    [Header("UI Pack")]
    public Dictionary<IdPackIap, InfoPack> dataPack;

    /// <summary>
    /// Returns the skin sprite when PlayerDataManager reports skin flag 1 for the ship, and
    /// otherwise the enabled sprite. Both arrays are indexed by idShip, so each needs an entry for
    /// every ship id.
    /// </summary>
    public Sprite GetIconShip(int idShip)
    {
        if (Singleton<PlayerDataManager>.Instance.GetSkinShip(idShip) == 1)
        {
            return spriteSkinShip[idShip];
        }
        else
        {
            return spriteShipEnable[idShip];
        }
    }
}
