/*
 * Holds lobby assets assigned in the Inspector: sprite lists for the shop, daily bonus, quests,
 * online rewards and boss-mode avatars, plus config assets for shops, combine and lobby screens.
 * It has no logic, and other components read its fields through UIMainMenuController's dataLobby.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataLobby : MonoBehaviour
{
    public List<Sprite> listBGProduct;
    public List<Sprite> listIconShop;
    public List<Sprite> listIconSkinShipInShop;
    public List<Sprite> listSpriteDailyBonus;
    public List<Sprite> listSpriteGiftQuest;
    public GiftDatabase giftDatabase;
    public DataShopCoinConfig dataShopPvP;
    public DataShopCoinConfig dataShopWarZone;
    public RewardStarConfig rewardStarConfig;
    public DailyBonusDataConfig dataDailyBonusData;
    public DailyBonusDataConfig dataDailyBonusData2;

    /// <summary>
    /// Indexed by a boss entry's position. ElementLevelBoss.Setup uses the Enable list for a
    /// playable boss and the Disable list for a locked or finished one, so each list needs one
    /// entry per boss.
    /// </summary>
    public List<Sprite> listSprModeBossEnable;
    public List<Sprite> listSprModeBossDisable;

    public List<Sprite> listSpriteItemEnableOnlineReward;
    public List<Sprite> listSpriteItemDisableOnlineReward;
    public Sprite sprBgClaim;
    public Sprite sprBgClaimed;
    public List<int> listTimeRewarded;

    public DataUIDeviceConfig dataUIDevice;
    public DataCombineConfig dataCombine;
    public DataUIAELobbyConfig dataUIAELobby;
    public DataUISELobbyConfig dataUISELobby;
    public DataUISatelliteLobbyConfig dataUISatelliteLobbyConfig;
    public DataUIAircraftLobbyConfig dataUIAircraftLobbyConfig;

    public List<Sprite> listSprBgShopIAP;
    public List<Sprite> listSprTitleShopIAP;

    public Sprite[] listIconSpecialEvoleShip;
}
