/*
 * Sends gameplay, shop, currency and purchase events to Firebase Analytics, Facebook app events
 * and AppsFlyer through static methods that share nothing but the string fields. Event names are
 * mostly built by concatenation: a field used as a prefix plus an id, level, mode name or other
 * suffix. Many methods return early unless SpaceXServices.Instance.firebaseInitialized is true,
 * and many send only when DataManager.InstallVersion equals 87. Facebook calls also require
 * FB.IsInitialized. The two purchase methods log nothing themselves; they pack AppsFlyer-style
 * fields into JSON and pass them, with the store proof, to SpaceXServices.Instance.VerifyInapp.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using Firebase.Analytics;
using SkyForce;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A static helper only; no instance state is used. Callers invoke the methods directly, and each
/// call is independent of the others.
/// </summary>
public class Analytics
{
    /// <summary>
    /// Event names and name prefixes. Fields ending in "_" are meant to be followed by a suffix,
    /// for example LEVEL_PLAY + "3" gives "level_play_3". The others are sent as they are or with a
    /// suffix glued on without a separator.
    /// </summary>
    public static string PLAY_CAMPAIGN = "play_campaign";
    public static string EVOLE_SHIP = "evole_ship";
    public static string LEVEL_PLAY = "level_play_";
    public static string I_BUYITEM = "buy_item_";
    public static string I_UPGRADE_SHIP = "upgrade_ship_";
    public static string BUY_SHIP = "buy_ship";
    public static string DAILY_QUEST = "daily_quest";
    public static string PROGRESS_QUEST = "progress_quest";
    public static string MISSION = "mission";
    public static string POPUP = "popup";
    public static string COMBINE = "combine_device";
    public static string UPGRADE_DEVICE = "upgrade_device";
    public static string WIN = "win";
    public static string LOSE = "lose";
    public static string BOSS_MODE = "Boss_Mode_";
    /// <summary>
    /// These play-mode names are const, unlike most fields here. Each is sent unchanged to both
    /// Firebase and Facebook by its matching LogGamePlay* or LogPlay* method.
    /// </summary>
    public const string LEVEL_PLAY_PVP = "play_pvp";
    public const string LEVEL_PLAY_WB = "play_wb";
    public const string LEVEL_PLAY_TRIAL = "play_trial";
    public const string LEVEL_PLAY_ENDLESS = "play_endless";
    public const string LEVEL_PLAY_MISSION = "play_mission";
    public const string LEVEL_PLAY_EVENT = "play_event";

    public static string SHOW_POPUP_SALE_GAMEOVER = "sale_gameover";

    // Shop
    public static string BUY_SHOP = "buy_shop";
    public static string DSHOP = "dshop";
    public static string CSHOP = "cshop";

    // item shop
    public static string BOMB = "bomb";
    public static string STARSBOX = "stars_box";
    public static string SHIELD = "shield";
    public static string POW = "pow";
    public static string BOOSTER_HP = "boosterHP";
    public static string GEAR = "gear";
    public static string NUT = "nut";
    public static string GAS = "gas";
    public static string DEFENCE = "defence";
    public static string ENERGY = "energy";
    public static string RESET_SHOP = "reset_shop";

    public static string SPENT_COIN = "spent_coin_";
    public static string SPENT_DIAMOND = "spent_damond_";

    public static string COLLECT_COIN = "collect_coin_";
    public static string COLLECT_DIAMOND = "collect_diamond_";

    public static string SELL_DEVICE = "sell_device";
    public static string LEVEL_WIN = "level_win_";
    public static string LEVEL_LOSE = "level_lose_";

    /// <summary>
    /// Indexed by the mode argument of LogEndGameWin and LogEndGameLose, so mode must be 0, 1 or 2.
    /// Any other value throws IndexOutOfRangeException before any event is sent.
    /// </summary>
    public static string[] listMode = {"easy_", "normal_", "heroic_"};
    public static string LEVEL_WIN_MODE_BOSS = "level_win_mode_boss_";

    // aircraft
    public static string UP_AIRCRAFT = "up_aircraft";
    public static string UNLOCK_AIRCRAFT = "unlock_aircraft";
    public static string UP_SKILL_AIRCRAFT = "up_skill_aircraft";
    // ae
    public static string UP_AE = "up_ae";
    public static string UNLOCK_AE = "unlock_ae";
    // se
    public static string UP_SE = "up_se";
    public static string UNLOCK_SE = "unlock_se";
    // satellite
    public static string UP_SATELLITE = "up_satellite";
    public static string UNLOCK_SATELLITE = "unlock_satellite";
    public static string UP_SKILL_SATELLITE = "up_skill_satellite";

    // treasure
    public static string TREASURE_RARE = "treasure_rare";
    public static string TREASURE_EPIC = "treasure_epic";
    public static string TREASURE = "treasure";
    public static string DAILY_GIFT = "daily_gift";
    public static string PURCHASE = "purchase";
    // tut
    public static string TUT = "tutorial_done";
    public static string show_hotgirl = "show_hotgirl";
    public static string watch_hotgirl = "watch_hotgirl";
    // video
    public static string click_video = "click_video";

    /// <summary>
    /// Several of these values repeat other fields' text, for example video_gear and GEAR are both
    /// "gear", so the same string can appear under different event contexts.
    /// </summary>
    public static string video_gear = "gear",
        video_nut = "nut",
        video_gas = "gas",
        video_popup_coin = "coin",
        video_energy = "energy",
        video_girl = "girl",
        video_endgame = "endgamex2",
        video_daily_quest = "daily_quest",
        video_lucky_wheel = "lucky_wheel",
        video_chest_epic = "chest_epic",
        video_chest_rare = "chest_rare",
        video_respawn = "respawn";

    /// <summary>
    /// Prefix for LogVIP; the VIP level number is appended to it.
    /// </summary>
    public static string VIP = "VIP_";
    public const string RESPAWN = "respawn_";
    public const string COIN = "coin";
    public const string VIDEO = "video";
    public const string SKIN_SHIP = "skin_ship";
    public const string HEARTH = "hearth";

    public static string MONEY_PVP = "money_pvp";
    public static string PLAY_PVP = "play_pvp";
    public static string PLAY_PVP_1VS3 = "play_pvp_1vs3";
    public static string PLAY_PVP_WAR = "play_pvp_war";

    public static string BUY_TURN_HALLOWEEN = "buyTurnHalloween";
    public static string BUY_PUMKIN_HALLOWEEN = "buyPumpkin";

    /// <summary>
    /// Silently does nothing until Firebase has finished initializing, so properties set earlier
    /// are not queued or retried.
    /// </summary>
    public static void SetUserProperty(string key, string value)
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        FirebaseAnalytics.SetUserProperty(key, value);
    }

    /// <summary>
    /// The four collect and spent methods share one shape: the event name is prefix + storeItem,
    /// with a single integer parameter named after the currency. For example, storeItem "daily" and
    /// value 50 give event "collect_coin_daily" with coin = 50.
    /// </summary>
    public static void LogCollectCoin(string storeItem, int value)
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        if (DataManager.InstallVersion == 87)
        {
            FirebaseAnalytics.LogEvent(COLLECT_COIN + storeItem, COIN, value);
        }
    }

    public static void LogCollectDiamond(string storeItem, int value)
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        if (DataManager.InstallVersion == 87)
        {
            FirebaseAnalytics.LogEvent(COLLECT_DIAMOND + storeItem, "diamond", value);
        }
    }

    public static void LogSpentCoin(string storeItem, int value)
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        if (DataManager.InstallVersion == 87)
        {
            FirebaseAnalytics.LogEvent(SPENT_COIN + storeItem, COIN, value);
        }
    }

    public static void LogSpentDiamond(string storeItem, int value)
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        if (DataManager.InstallVersion == 87)
        {
            FirebaseAnalytics.LogEvent(SPENT_DIAMOND + storeItem, "diamond", value);
        }
    }

    public static void LogUnlockAircraft(int aircraftID)
    {
    }

    public static void LogUpAircraft(int aircraftID, int level)
    {
    }

    public static void LogUpSkillAircraft(int aircraftID, int level)
    {
    }

    public static void LogUnlockAE(int aeID)
    {
    }

    public static void LogUpAE(int aeID, int level)
    {
    }

    public static void LogUnlockSE(int seID)
    {
    }

    public static void LogUpSE(int seID, int level)
    {
    }

    public static void LogUnlockSatellite(int satelliteID)
    {
    }

    public static void LogUpSatellite(int satelliteID, int level)
    {
    }

    public static void LogUpSkillSatellite(int satelliteID, int level)
    {
    }

    public static void LogShow_hotgirl()
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        FirebaseAnalytics.LogEvent(Analytics.show_hotgirl);
    }


    public static void LogWatch_hotgirl()
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        FirebaseAnalytics.LogEvent(Analytics.watch_hotgirl);
    }

    /// <summary>
    /// The event name is "Test_" plus the argument, for example "girl" gives "Test_girl".
    /// </summary>
    public static void LogWatch_girlorboy(string str)
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        FirebaseAnalytics.LogEvent("Test_" + str);
    }

    /// <summary>
    /// Maps the currency to a label: Coin gives "coin", Diamond gives "diamond", Pvp_Coin gives
    /// "pvpCoin", and any other TypeMoney keeps "none". The product comes from
    /// data.type.ToString(), and price and quantity go out as integer parameters. A null data
    /// throws on the first field access.
    /// </summary>
    public static void LogBuyShop(ElementShopCoinConfig data)
    {
        string type = "none";
        string product = data.type.ToString();
        int price = data.price;
        int quantity = data.quantity;

        if (data.typeMoney == TypeMoney.Coin)
        {
            type = COIN;
        }
        else if (data.typeMoney == TypeMoney.Diamond)
        {
            type = "diamond";
        }
        else if (data.typeMoney == TypeMoney.Pvp_Coin)
        {
            type = "pvpCoin";
        }

        Parameter pType = new Parameter("type", type);
        Parameter pProduct = new Parameter("product", product);
        Parameter pPrice = new Parameter("price", price);
        Parameter pQuantity = new Parameter("quantity", quantity);

        FirebaseAnalytics.LogEvent(BUY_SHOP, pType, pProduct, pPrice, pQuantity);
    }

    /// <summary>
    /// Uses the same currency-to-label mapping as LogBuyShop, sent as the single "type" parameter
    /// of the reset_shop event.
    /// </summary>
    public static void LogResetShop(TypeMoney typeMoney)
    {
        string type = "none";

        if (typeMoney == TypeMoney.Coin)
        {
            type = COIN;
        }
        else if (typeMoney == TypeMoney.Diamond)
        {
            type = "diamond";
        }
        else if (typeMoney == TypeMoney.Pvp_Coin)
        {
            type = "pvpCoin";
        }

        FirebaseAnalytics.LogEvent(RESET_SHOP, "type", type);
    }

    public static void LogShow_Popup_Sale_Gameover()
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        FirebaseAnalytics.LogEvent(SHOW_POPUP_SALE_GAMEOVER);
    }

    /// <summary>
    /// Every AppsFlyer event sent through here carries af_quantity "1" and a_rocket "1"; the event
    /// name is the only thing that varies.
    /// </summary>
    static void SendEventAppsflyer(string event_name)
    {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("af_quantity", "1");
        data.Add("a_rocket", "1");
        AppsFlyer.trackRichEvent(event_name, data);
    }

    /// <summary>
    /// With level 12 and mode 1, the name is "level_win_" + "normal_" + "12" =
    /// "level_win_normal_12". The same name goes to Firebase, to Facebook when FB is initialized,
    /// and to AppsFlyer.
    /// </summary>
    public static void LogEndGameWin(int level, int mode)
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        if (DataManager.InstallVersion == 87)
        {
            FirebaseAnalytics.LogEvent(LEVEL_WIN + listMode[mode] + level);
            if (FB.IsInitialized)
            {
                FB.LogAppEvent(LEVEL_WIN + listMode[mode] + level);
            }
            SendEventAppsflyer(LEVEL_WIN + listMode[mode] + level);
        }
    }

    /// <summary>
    /// Mirrors LogEndGameWin with the level_lose_ prefix, for example level 5 and mode 2 give
    /// "level_lose_heroic_5".
    /// </summary>
    public static void LogEndGameLose(int level, int mode)
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        if (DataManager.InstallVersion == 87)
        {
            FirebaseAnalytics.LogEvent(LEVEL_LOSE + listMode[mode] + level);

            if (FB.IsInitialized)
            {
                FB.LogAppEvent(LEVEL_LOSE + listMode[mode] + level);
            }
            SendEventAppsflyer(LEVEL_LOSE + listMode[mode] + level);
        }
    }

    public static void LogVideoRespawn()
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        if (DataManager.InstallVersion == 87)
        {
            FirebaseAnalytics.LogEvent("respawn_video");
            if (FB.IsInitialized)
            {
                FB.LogAppEvent("respawn_video");
            }
        }
    }

    public static void LogQuest()
    {
    }

    /// <summary>
    /// Suffixes are appended directly to the prefix with no separator, so this event is
    /// "treasure_rare1_video". The ten-open variants give "treasure_rare10" and "treasure_epic10".
    /// </summary>
    public static void LogOpenTreasureOneRareByVideo()
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        FirebaseAnalytics.LogEvent(TREASURE_RARE + "1_video");
    }

    public static void LogOpenTreasureOneRareByCoin()
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        FirebaseAnalytics.LogEvent(TREASURE_RARE + "1_coin");
    }

    public static void LogOpenTreasureTenRareByCoin()
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        FirebaseAnalytics.LogEvent(TREASURE_RARE + "10");
    }

    public static void LogOpenTreasureOneEpicByVideo()
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        FirebaseAnalytics.LogEvent(TREASURE_EPIC + "1_video");
    }

    public static void LogOpenTreasureOneEpicByDiamond()
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        FirebaseAnalytics.LogEvent(TREASURE_EPIC + "1_diamond");
    }

    public static void LogOpenTreasureTenEpicByDiamond()
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        FirebaseAnalytics.LogEvent(TREASURE_EPIC + "10");
    }

    /// <summary>
    /// Sends nothing of its own; it forwards to LogDailyLogin, which checks initialization again
    /// and also requires install version 87.
    /// </summary>
    public static void LogDailyGift(int day)
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        LogDailyLogin(day);
    }

    /// <summary>
    /// The name joins TUT and the tutorial name with "_", for example "move" gives
    /// "tutorial_done_move".
    /// </summary>
    public static void LogTutorial(string nameTut)
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        FirebaseAnalytics.LogEvent(TUT + "_" + nameTut);
    }

    public static void LogExchangeHalloween(string name)
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        FirebaseAnalytics.LogEvent("exchangeHalloween",
            new Parameter("type", name)
        );
    }

    public static void LogPlayPvP_1vs1()
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        FirebaseAnalytics.LogEvent(Analytics.PLAY_PVP);
    }

    public static void LogPlayPvP_1vs3()
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        FirebaseAnalytics.LogEvent(Analytics.PLAY_PVP_1VS3);
    }

    public static void LogPlayPvP_War()
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        FirebaseAnalytics.LogEvent(Analytics.PLAY_PVP_WAR);
    }

    /// <summary>
    /// The int is cast to TypeMode and converted to text by the concatenation. A defined member
    /// contributes its enum name, while an undefined value contributes its digits, giving names
    /// like "play_campaign_7".
    /// </summary>
    public static void LogPlayCampaign(int typeModeCampaign, int level, int shipType, int levelShip)
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        FirebaseAnalytics.LogEvent(Analytics.PLAY_CAMPAIGN + "_" + (TypeMode) typeModeCampaign,
            new Parameter("level", level),
            new Parameter("shipType", shipType),
            new Parameter("levelShip", levelShip)
        );
    }

    public static void LogPlayHalloween(int shipType, int levelShip)
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        FirebaseAnalytics.LogEvent("playHalloween",
            new Parameter("shipType", shipType),
            new Parameter("levelShip", levelShip)
        );
    }

    /// <summary>
    /// Firebase records which video was clicked through the "src" parameter. The AppsFlyer event is
    /// always "video_reward" with the fixed fields also used by SendEventAppsflyer, whatever
    /// typeVideo is.
    /// </summary>
    public static void LogClickVideo(string typeVideo)
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        if (DataManager.InstallVersion == 87)
        {
            FirebaseAnalytics.LogEvent(click_video, "src", typeVideo);
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("af_quantity", "1");
            data.Add("a_rocket", "1");
            AppsFlyer.trackRichEvent("video_reward", data);
        }
    }

    /// <summary>
    /// Sends only when install version is 87. Unlike LogVideoRespawn, there is no
    /// firebaseInitialized check before the Firebase call.
    /// </summary>
    public static void LogHearthRespawn()
    {
        if (DataManager.InstallVersion == 87)
        {
            FirebaseAnalytics.LogEvent("respawn_hearth");
            if (FB.IsInitialized)
            {
                FB.LogAppEvent("respawn_hearth");
            }
        }
    }

    public static void LogCoinRespawn()
    {
        if (DataManager.InstallVersion == 87)
        {
            FirebaseAnalytics.LogEvent("respawn_coin");
            if (FB.IsInitialized)
            {
                FB.LogAppEvent("respawn_coin");
            }
        }
    }

    /// <summary>
    /// The two sinks get different names: itemID "5" gives Firebase "buy_ship5" and Facebook
    /// "buy_ship_5".
    /// </summary>
    public static void LogBuyShip(string itemID)
    {
        if (DataManager.InstallVersion == 87)
        {
            FirebaseAnalytics.LogEvent(BUY_SHIP + itemID);
            if (FB.IsInitialized)
            {
                FB.LogAppEvent(BUY_SHIP + "_" + itemID);
            }
        }
    }

    /// <summary>
    /// I_BUYITEM already ends in "_", so with itemID "5" Firebase gets "buy_item_5" while Facebook
    /// gets "buy_item__5".
    /// </summary>
    public static void LogBuyItem(string itemID)
    {
        if (DataManager.InstallVersion == 87)
        {
            FirebaseAnalytics.LogEvent(I_BUYITEM + itemID);
            if (FB.IsInitialized)
            {
                FB.LogAppEvent(I_BUYITEM + "_" + itemID);
            }
        }
    }

    /// <summary>
    /// shipID 7 gives Firebase "upgrade_ship_7" and Facebook "upgrade_ship__7", because a second
    /// "_" is inserted before the id.
    /// </summary>
    public static void LogUpgradeShip(int shipID)
    {
        if (DataManager.InstallVersion == 87)
        {
            FirebaseAnalytics.LogEvent(I_UPGRADE_SHIP + shipID);
            if (FB.IsInitialized)
            {
                FB.LogAppEvent(I_UPGRADE_SHIP + "_" + shipID);
            }
        }
    }

    /// <summary>
    /// Only Firebase gets the level appended, for example "level_play_3"; Facebook receives the
    /// bare prefix "level_play_" for every level.
    /// </summary>
    public static void LogGamePlay(string level)
    {
        if (DataManager.InstallVersion == 87)
        {
            FirebaseAnalytics.LogEvent(LEVEL_PLAY + level);
            if (FB.IsInitialized)
            {
                FB.LogAppEvent(LEVEL_PLAY);
            }
        }
    }

    public static void LogGamePlayPVP()
    {
        if (DataManager.InstallVersion == 87)
        {
            FirebaseAnalytics.LogEvent(LEVEL_PLAY_PVP);
            if (FB.IsInitialized)
            {
                FB.LogAppEvent(LEVEL_PLAY_PVP);
            }
        }
    }

    public static void LogGamePlayWorldBoss()
    {
        if (DataManager.InstallVersion == 87)
        {
            FirebaseAnalytics.LogEvent(LEVEL_PLAY_WB);
            if (FB.IsInitialized)
            {
                FB.LogAppEvent(LEVEL_PLAY_WB);
            }
        }
    }

    public static void LogGamePlayTrial()
    {
        if (DataManager.InstallVersion == 87)
        {
            FirebaseAnalytics.LogEvent(LEVEL_PLAY_TRIAL);
            if (FB.IsInitialized)
            {
                FB.LogAppEvent(LEVEL_PLAY_TRIAL);
            }
        }
    }

    public static void LogGameEndless()
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        if (DataManager.InstallVersion == 87)
        {
            FirebaseAnalytics.LogEvent(Analytics.LEVEL_PLAY_ENDLESS);
            if (FB.IsInitialized)
            {
                FB.LogAppEvent(LEVEL_PLAY_ENDLESS);
            }
        }
    }

    /// <summary>
    /// BOSS_MODE ends in "_" but nothing is appended here, so "Boss_Mode_" is sent as it is to both
    /// sinks.
    /// </summary>
    public static void LogBossMode()
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        if (DataManager.InstallVersion == 87)
        {
            FirebaseAnalytics.LogEvent(BOSS_MODE);
            if (FB.IsInitialized)
            {
                FB.LogAppEvent(BOSS_MODE);
            }
        }
    }

    public static void LogPlayLevel()
    {
        if (DataManager.InstallVersion == 87)
        {
            FirebaseAnalytics.LogEvent(Analytics.LEVEL_PLAY_MISSION);
            if (FB.IsInitialized)
            {
                FB.LogAppEvent(LEVEL_PLAY_MISSION);
            }
        }
    }

    public static void LogPlayEvent()
    {
        if (DataManager.InstallVersion == 87)
        {
            FirebaseAnalytics.LogEvent(Analytics.LEVEL_PLAY_EVENT);
            if (FB.IsInitialized)
            {
                FB.LogAppEvent(LEVEL_PLAY_EVENT);
            }
        }
    }

    /// <summary>
    /// Uses the Firebase SDK's predefined app-open event name instead of a field from this class.
    /// There is no firebaseInitialized check before the call.
    /// </summary>
    public static void LogAppOpen()
    {
        if (DataManager.InstallVersion == 87)
        {
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventAppOpen);
        }
    }

    /// <summary>
    /// Passes the scene name as both the screen name and the screen class.
    /// </summary>
    public static void LogSceneName(string sceneName)
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        if (DataManager.InstallVersion == 87)
        {
            FirebaseAnalytics.SetCurrentScreen(sceneName, sceneName);
        }
    }

    /// <summary>
    /// Facebook receives the package name as a parameter with a value of 1. The Firebase event
    /// sets its "package_name" parameter to the package name.
    /// </summary>
    public static void LogClickCrossPromotion(string package_name)
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        if (DataManager.InstallVersion == 87)
        {
            var parameters = new Dictionary<string, object>();
            parameters ["package_name"] = package_name;
            if (FB.IsInitialized)
            {
                FB.LogAppEvent("fb_mobile_click_cross_promotion", 1, parameters);
            }
            FirebaseAnalytics.LogEvent("mobile_click_cross_promotion", "package_name", package_name);
        }
    }

    public static void LogRate()
    {
        if (DataManager.InstallVersion == 87)
        {
            FirebaseAnalytics.LogEvent("rate");
            if (FB.IsInitialized)
            {
                FB.LogAppEvent("fb_mobile_rate");
            }
        }
    }

    /// <summary>
    /// Builds the AppsFlyer revenue fields and hands them, as JSON, to VerifyInapp together with
    /// the Google-style purchase token; the receipt argument is string.Empty. Revenue uses the
    /// invariant culture, so 1.99 becomes "1.99" on every device locale rather than "1,99".
    /// </summary>
    public static void LogPurchase(string purchase_token, string productName, float priceAmount, string priceCurrency, string packageName)
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("af_content_type", "inapp");
        data.Add("af_quantity", "1");
        data.Add("af_currency", priceCurrency);
		data.Add("af_revenue", priceAmount.ToString(System.Globalization.CultureInfo.InvariantCulture)); 
        // Normalizes the active scene name: spaces are removed, then the result is trimmed and
        // lower-cased, so "Main Menu" becomes "mainmenu".
        data.Add("screen", SceneManager.GetActiveScene().name.Replace(" ", string.Empty).Trim().ToLower());
        SpaceXServices.Instance.VerifyInapp(purchase_token, string.Empty, productName, priceAmount, Helper.FromDictionaryToJson(data), priceCurrency, packageName);
    }

    /// <summary>
    /// Same payload as LogPurchase, but the token slot is string.Empty and the Apple receipt goes
    /// in the second argument of VerifyInapp.
    /// </summary>
    public static void LogPurchaseApple(string receipt_data, string productName, float priceAmount, string priceCurrency, string packageName)
    {
        if (!SpaceXServices.Instance.firebaseInitialized) return;
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("af_content_type", "inapp");
        data.Add("af_quantity", "1");
        data.Add("af_currency", priceCurrency);
		data.Add("af_revenue", priceAmount.ToString(System.Globalization.CultureInfo.InvariantCulture)); 
        data.Add("screen", SceneManager.GetActiveScene().name.Replace(" ", string.Empty).Trim().ToLower());
        SpaceXServices.Instance.VerifyInapp(string.Empty, receipt_data, productName, priceAmount, Helper.FromDictionaryToJson(data), priceCurrency, packageName);
    }

    /// <summary>
    /// Spaces in storeItem become underscores, and the result serves both as the event-name suffix
    /// and as the Firebase parameter name. For example, "Upgrade Ship" with 30 logs
    /// "spent_coin_Upgrade_Ship" with Upgrade_Ship = 30. Facebook receives 30 as the value to sum.
    /// A null storeItem throws.
    /// </summary>
    public static void LogSpentCredit(string storeItem, int value)
	{
		if (DataManager.InstallVersion == 87)
		{
			FirebaseAnalytics.LogEvent("spent_coin_" + storeItem.Replace(" ", "_"), storeItem.Replace(" ", "_"), value);
			if (FB.IsInitialized)
			{
				FB.LogAppEvent("spent_coin_" + storeItem.Replace(" ", "_"), value);
			}
		}
	}

	/// <summary>
	/// Same naming as LogSpentCredit with the "earn_coin_" prefix, for example "Daily Gift" with
	/// 100 gives "earn_coin_Daily_Gift".
	/// </summary>
	public static void LogEarnCredit(string storeItem, int value)
	{
		if (DataManager.InstallVersion == 87)
		{
			FirebaseAnalytics.LogEvent("earn_coin_" + storeItem.Replace(" ", "_"), storeItem.Replace(" ", "_"), value);
            if (FB.IsInitialized)
			{
				FB.LogAppEvent("earn_coin_" + storeItem.Replace(" ", "_"), value);
			}
		}
	}

    /// <summary>
    /// Has no initialization or install-version check. It dereferences
    /// GameManager.Instance.profileUser, so that instance and its profile must already exist or the
    /// call throws.
    /// </summary>
    public static void LogHack()
	{
		FirebaseAnalytics.LogEvent("Hack_CustomAPK", "id", GameManager.Instance.profileUser.username);
	}

    /// <summary>
    /// The day is sent as an integer "day" parameter on a single "daily_login" event, not folded
    /// into the event name.
    /// </summary>
    public static void LogDailyLogin(int day)
	{
		if (!SpaceXServices.Instance.firebaseInitialized) return;
		if (DataManager.InstallVersion == 87)
		{
			FirebaseAnalytics.LogEvent("daily_login", "day", day);
		}
	}

	/// <summary>
	/// Both sinks receive the same "fb_mobile_play_3_minute" name. The neighbouring methods instead
	/// drop the fb_mobile_ prefix for Firebase, as in "play_twice_per_day" and "claim_friend".
	/// </summary>
	public static void LogPlay3Minute()
	{
		if (DataManager.InstallVersion == 87)
		{
			if (FB.IsInitialized)
			{
				FB.LogAppEvent("fb_mobile_play_3_minute");
			}
			FirebaseAnalytics.LogEvent("fb_mobile_play_3_minute");
		}
	}

	public static void LogPlayTwicePerDay()
	{
		if (DataManager.InstallVersion == 87)
		{
			if (FB.IsInitialized)
			{
				FB.LogAppEvent("fb_mobile_play_twice_per_day");
			}
			FirebaseAnalytics.LogEvent("play_twice_per_day");
		}
	}

	public static void LogClaimFriend()
	{
		if (DataManager.InstallVersion == 87)
		{
			if (FB.IsInitialized)
			{
				FB.LogAppEvent("fb_mobile_claim_friend");
			}
			FirebaseAnalytics.LogEvent("claim_friend");
		}
	}

	public static void LogConnectFacebook()
	{
		if (DataManager.InstallVersion == 87)
		{
			if (FB.IsInitialized)
			{
				FB.LogAppEvent("connect_facebook");
			}
			FirebaseAnalytics.LogEvent("connect_facebook");
		}
	}

	public static void LogSyncData()
	{
		if (DataManager.InstallVersion == 87)
		{
			if (FB.IsInitialized)
			{
				FB.LogAppEvent("sync_data");
			}
			FirebaseAnalytics.LogEvent("sync_data");
		}
	}

	/// <summary>
	/// vip 3 gives Firebase "VIP_3" and Facebook "VIP__3", because VIP already ends in "_" and
	/// another one is added for Facebook.
	/// </summary>
	public static void LogVIP(int vip)
    {
        if (DataManager.InstallVersion == 87)
        {
            FirebaseAnalytics.LogEvent(VIP + vip);
            if (FB.IsInitialized)
            {
                FB.LogAppEvent(VIP + "_" + vip);
            }
        }
    }
}
