/*
 * Exercises the game's analytics, purchase verification, server time and remote configs through a
 * scripted scene host. Each test starts a scene and drives it with taps or timed frames. It then
 * compares what was recorded for Firebase, AppsFlyer, Facebook, PlayFab and the billing server.
 * The Start helper clears those records and resets Firebase readiness, Facebook and the PlayFab
 * login, so an earlier test cannot leak events into later assertions. Many checks rely on Host.Run
 * advancing frames before replies to login, time fetch, verification or Facebook init arrive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Billing;
using Facebook.Unity;
using Firebase;
using Firebase.Analytics;
using Newtonsoft.Json;
using PlayFab;
using UnityEngine;
using Xunit;

public class ServicesTests
{
    /// <summary>Starts the scene with every service stand-in cleared; Firebase ready unless told not.</summary>
    static void Start(string scene, bool ready = true)
    {
        // The clears below run after the scene starts, so events logged during scene start-up are
        // discarded rather than counted by the test.
        Play.Start(scene);
        FirebaseApp.dependenciesAvailable = true;
        FirebaseAnalytics.events.Clear();
        FirebaseAnalytics.userProperties.Clear();
        AppsFlyer.events.Clear();
        FB.appEvents.Clear();
        // Facebook goes back to uninitialized, so its events are dropped until a test calls
        // FB.Init and runs a frame.
        typeof(FB).GetProperty("IsInitialized").SetValue(null, false);
        BillingServer.ResetForTest();
        PlayFabServer.Reset();
        PlayFabClientAPI.ForgetAllCredentials();
        // Passing false lets the gate test check what is dropped while Firebase is not ready,
        // including purchase verification.
        SpaceXServices.Instance.firebaseInitialized = ready;
    }

    /// <summary>Firebase events as "name param=value ...".</summary>
    static string[] Fire() { return FirebaseAnalytics.events.Select(e => e.name + string.Concat(e.parameters.Select(p => " " + p.name + "=" + p.value))).ToArray(); }
    /// <summary>
    /// Facebook events reduced to their names only; valueToSum and parameters are checked
    /// separately where a test needs them.
    /// </summary>
    static string[] Fb() { return FB.appEvents.Select(e => e.logEvent).ToArray(); }

    [Fact]
    public void ServerTimeLogsInThenAnswersTheServerTimePlusTheTimeSinceItsFetch()
    {
        Start("Main Menu");
        ServerTime st = ServerTime.Instance;
        Host.Run(5); // time before the fetch is not added
        Assert.Equal(DateTime.MinValue, st.GetTime());
        // One more frame sends the login; the time fetch waits for the login's reply, so it
        // appears only after the following frame.
        Host.Run(Host.Dt);
        Assert.Equal(new[] { "LoginWithCustomID" }, PlayFabServer.calls);
        Assert.False(st.isHasTimeServer); // the time is asked once the login has answered
        Host.Run(Host.Dt);
        Assert.Equal(new[] { "LoginWithCustomID", "GetTime" }, PlayFabServer.calls);
        // currentTimeServer comes from the server reply, so it is compared with the wall clock
        // within a 5-second margin.
        Assert.InRange((DateTime.UtcNow - st.currentTimeServer).TotalSeconds, 0, 5);
        Host.Run(10);
        // GetTime adds the run time since the fetch: 10 seconds of Host.Run gives
        // currentTimeServer plus 10, with 0.01 s of slack.
        Assert.InRange((st.GetTime() - st.currentTimeServer).TotalSeconds, 10, 10.01);
    }

    [Fact]
    public void ClaimingTheStarsBoxAndBuyingABoosterPrintTheirEventsFromTheFirstStart()
    {
        // Play.Start rather than Start, so nothing is cleared and the run behaves like a first
        // launch; the stored install version is checked at the end.
        Play.Start("Main Menu");
        Host.Tap("BtnTestUnlock");
        Host.Tap("BtnCampaign");
        Host.Tap("BtnRewardStar");
        Host.Tap("BtnClaimStars");
        Assert.Contains("diamonds: 5", Play.Lines);
        Host.Tap("BtnBoss");
        Host.Tap("BtnBossTile1");
        // Coins are set directly so the shield can be bought; the logged coin=200 matches the
        // balance set here.
        PlayerPrefs.SetInt("Coin", 200);
        Host.Tap("BtnBuyShield");
        // Only analytics lines are compared, so other printed output does not disturb the order
        // check.
        Assert.Equal(new[] { "analytics: firebase collect_diamond_stars_box diamond=5", "analytics: firebase spent_coin_shield coin=200" },
            Play.Lines.Where(l => l.StartsWith("analytics")));
        Assert.Equal(87, PlayerPrefs.GetInt("InstallVersion"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void APurchaseIsSentToTheBillingServerWhichAnswersUnpaid()
    {
        Start("Main Menu");
        Analytics.LogPurchase("tok", "diamond_pack_100", 2f, "USD", "com.game");
        // Verification is answered within one frame.
        Host.Run(Host.Dt);
        BillingServer.Verification v = BillingServer.verifications.Single();
        Assert.Equal(("tok", "diamond_pack_100", false), (v.purchaseToken, v.productName, v.paid));
        // An unpaid reply records the token as false and logs nothing to Firebase or AppsFlyer.
        Assert.False(SpaceXServices.Instance.verifiedInapp["tok"]);
        Assert.Empty(FirebaseAnalytics.events);
        Assert.Empty(AppsFlyer.events);
    }

    [Fact]
    public void APaidPurchaseFromTheIapButtonIsVerifiedThroughLogPurchaseAndGrantsItsDiamonds()
    {
        Start("Main Menu");
        // Marked paid by product id, because on this path the product id is what gets verified, as
        // the verifiedInapp key below shows.
        BillingServer.MarkPaidForTest("diamond_pack_100");
        Host.Tap("BtnOfferGo");
        Host.Tap("BtnBuyIAP");
        Host.Run(0.1f);
        Assert.True(SpaceXServices.Instance.verifiedInapp["diamond_pack_100"]);
        // On this path the AppsFlyer purchase has an empty currency and zero revenue, unlike a
        // direct LogPurchase call.
        Assert.Contains("analytics: appsflyer af_purchase af_content_type=inapp af_quantity=1 af_currency= af_revenue=0 screen=mainmenu", Play.Lines);
        Assert.Contains("diamonds: 100", Play.Lines);
    }

    [Fact]
    public void TheMapUnlocksModesByTheLevelsOfThePvpAndWarConfigs()
    {
        // Both configs are cleared so the values asserted afterwards must come from loading during
        // the scene.
        ServerConfig.PvpConfig = null;
        Helper.WarConfig = null;
        Start("Main Menu");
        PlayerPrefs.SetInt("LevelReached", 4);
        Host.Tap("BtnCampaign");
        // With LevelReached 4, PVP (unlock level 3) is on, while War (unlock level 10) stays grey.
        Assert.Contains("map modes: PVP on, Endless grey, Boss grey, War grey", Play.Lines);
        Assert.Equal((3, 3, 0.3f), (ServerConfig.PvpConfig.levelUnlock, ServerConfig.PvpConfig.rewardList.Count, ServerConfig.PvpConfig.probFake));
        Assert.Equal((10, 2, 3), (Helper.WarConfig.levelUnlock, Helper.WarConfig.zones.Length, Helper.WarConfig.rewards.Length));
    }

    [Fact]
    public void EndGameNamesCarryModeAndLevelAndAModeOutsideTheListThrows()
    {
        Start("GamePlay");
        FB.Init();
        // Facebook needs one frame after Init before it accepts events.
        Host.Run(Host.Dt);
        Analytics.LogEndGameWin(12, 1);
        Analytics.LogEndGameLose(5, 2);
        Analytics.LogEndGameWin(7, 0);
        // The second argument picks the difficulty word (0 easy, 1 normal, 2 heroic); the first is
        // the level.
        string[] names = { "level_win_normal_12", "level_lose_heroic_5", "level_win_easy_7" };
        Assert.Equal(names, Fire());
        Assert.Equal(names, Fb());
        Assert.Equal(names, AppsFlyer.events.Select(e => e.Key));
        // AppsFlyer end-game events carry a fixed quantity of 1 and an a_rocket entry.
        Assert.Equal(new Dictionary<string, string> { { "af_quantity", "1" }, { "a_rocket", "1" } }, AppsFlyer.events[0].Value);
        // Difficulties 3 and -1 fall outside the three names and throw; the count check after
        // shows that these calls logged nothing.
        Assert.Throws<IndexOutOfRangeException>(() => Analytics.LogEndGameWin(4, 3));
        Assert.Throws<IndexOutOfRangeException>(() => Analytics.LogEndGameLose(4, -1));
        Assert.Equal((3, 3), (Fire().Length, AppsFlyer.events.Count));
        // play_campaign keeps the mode number as given, except mode 2, which becomes the word
        // Heroeic.
        Analytics.LogPlayCampaign(3, 8, 1, 2);
        Analytics.LogPlayCampaign(2, 8, 1, 2);
        Assert.Equal(new[] { "play_campaign_3 level=8 shipType=1 levelShip=2", "play_campaign_Heroeic level=8 shipType=1 levelShip=2" }, Fire().Skip(3));
    }

    [Fact]
    public void EachGateDropsEventsWhileClosedAndPassesThemOnceOpen()
    {
        Start("Main Menu", false);
        Analytics.LogEndGameWin(1, 0);
        Analytics.SetUserProperty("vip", "2");
        Analytics.LogRate(); // no Firebase gate: only the version one
        Analytics.LogPurchase("tok", "p", 1f, "USD", "g");
        Host.Run(Host.Dt);
        // With Firebase not ready, the purchase is not even sent for verification.
        Assert.Empty(BillingServer.verifications);
        Assert.Equal(new[] { "rate" }, Fire());
        Assert.Empty(FirebaseAnalytics.userProperties);

        Start("Main Menu");
        // Install version 86 closes the version gate and drops even rate and screen events; 87
        // opens it.
        DataManager.InstallVersion = 86;
        Analytics.LogEndGameWin(1, 0);
        Analytics.LogRate();
        Analytics.LogSceneName("Main Menu");
        Assert.Empty(Fire());
        Assert.Empty(AppsFlyer.events);
        DataManager.InstallVersion = 87;
        Analytics.LogEndGameWin(1, 0); // Facebook not initialized: Firebase and AppsFlyer only
        Analytics.SetUserProperty("vip", "2");
        Analytics.LogSceneName("GamePlay");
        // A scene name is logged as screen_view, with the same name used for both screen and
        // class.
        Assert.Equal(new[] { "level_win_easy_1", "screen_view firebase_screen=GamePlay firebase_screen_class=GamePlay" }, Fire());
        Assert.Equal("level_win_easy_1", AppsFlyer.events.Single().Key);
        Assert.Empty(FB.appEvents);
        Assert.Equal("2", FirebaseAnalytics.userProperties["vip"]);
        FB.Init();
        // After Init and one frame, Facebook receives the same end-game name.
        Host.Run(Host.Dt);
        Analytics.LogEndGameWin(1, 0);
        Assert.Equal(new[] { "level_win_easy_1" }, Fb());
    }

    [Fact]
    public void BuyShopReportsCoinDiamondPvpCoinAndOtherwiseNone()
    {
        Start("Main Menu");
        // A cast value outside the named members reports type=none.
        var money = new[] { TypeMoney.Coin, TypeMoney.Diamond, TypeMoney.Pvp_Coin, (TypeMoney)7 };
        foreach (TypeMoney m in money)
        {
            // Only typeMoney varies, so the four events differ only in their type field.
            Analytics.LogBuyShop(new ElementShopCoinConfig { type = TypeShopItem.PvpCoin, price = 40, quantity = 3, typeMoney = m });
        }
        Assert.Equal(new[] { "coin", "diamond", "pvpCoin", "none" }.Select(t => "buy_shop type=" + t + " product=PvpCoin price=40 quantity=3"), Fire());
    }

    [Fact]
    public void SpentAndEarnCreditTurnSpacesIntoUnderscores()
    {
        Start("Main Menu");
        FB.Init();
        Host.Run(Host.Dt);
        Analytics.LogSpentCredit("gold pack", 30);
        Analytics.LogEarnCredit("daily big gift", 5);
        // Spaces become underscores in both the event name and its parameter name: "gold pack"
        // gives spent_coin_gold_pack gold_pack=30.
        Assert.Equal(new[] { "spent_coin_gold_pack gold_pack=30", "earn_coin_daily_big_gift daily_big_gift=5" }, Fire());
        Assert.Equal(new[] { "spent_coin_gold_pack", "earn_coin_daily_big_gift" }, Fb());
        // Facebook gets the amount as valueToSum rather than as a parameter.
        Assert.Equal(new float?[] { 30f, 5f }, FB.appEvents.Select(e => e.valueToSum));
    }

    [Fact]
    public void FacebookNamesTakeTheirOwnUnderscores()
    {
        Start("Main Menu");
        FB.Init();
        Host.Run(Host.Dt);
        Analytics.LogBuyShip("7");
        Analytics.LogBuyItem("5");
        Analytics.LogUpgradeShip(3);
        Analytics.LogVIP(2);
        Analytics.LogGamePlay("9");
        Assert.Equal(new[] { "buy_ship7", "buy_item_5", "upgrade_ship_3", "VIP_2", "level_play_9" }, Fire());
        // Facebook names are built separately: buy_ship gains an underscore, the others gain a
        // second one, and level_play drops its argument.
        Assert.Equal(new[] { "buy_ship_7", "buy_item__5", "upgrade_ship__3", "VIP__2", "level_play_" }, Fb());
    }

    [Fact]
    public void TreasureAndCrossPromotionEventsKeepTheirNames()
    {
        Start("Main Menu");
        FB.Init();
        Host.Run(Host.Dt);
        Analytics.LogOpenTreasureOneEpicByDiamond();
        Analytics.LogClickCrossPromotion("com.other.game");
        // The treasure event reaches Firebase only.
        Assert.Equal(new[] { "treasure_epic1_diamond", "mobile_click_cross_promotion package_name=com.other.game" }, Fire());
        AppEvent fb = FB.appEvents.Single();
        // The single Facebook event is the cross-promotion one with an fb_ prefix, a value of 1
        // and the package as its parameter.
        Assert.Equal(("fb_mobile_click_cross_promotion", 1f, "com.other.game"), (fb.logEvent, fb.valueToSum, fb.parameters["package_name"]));
    }

    [Fact]
    public void ServerTimeStaysUnsetAfterALoginOrTimeErrorAndFetchesOnlyTheTimeWhenLoggedIn()
    {
        Start("Main Menu");
        // With the server unavailable, the login fails and no time fetch follows, so GetTime keeps
        // answering MinValue.
        PlayFabServer.available = false;
        Assert.Equal(DateTime.MinValue, ServerTime.Instance.GetTime());
        Host.Run(1);
        Assert.Equal(new[] { "LoginWithCustomID" }, PlayFabServer.calls);
        Assert.False(ServerTime.Instance.isHasTimeServer);
        PlayFabServer.available = true;
        // Calling GetTime again after the failure starts a new attempt, which now succeeds.
        ServerTime.Instance.GetTime();
        Host.Run(1);
        Assert.True(ServerTime.Instance.isHasTimeServer);

        Play.Start("Main Menu"); // a new ServerTime while still logged in
        PlayFabServer.calls.Clear();
        ServerTime.Instance.GetTime();
        Host.Run(Host.Dt);
        // The login survives the scene restart, so only GetTime is called.
        Assert.Equal(new[] { "GetTime" }, PlayFabServer.calls);
        Assert.True(ServerTime.Instance.isHasTimeServer);

        Play.Start("Main Menu");
        PlayFabServer.Reset(); // the server forgets the session: the time fetch fails
        ServerTime.Instance.GetTime();
        Host.Run(1);
        Assert.Equal(new[] { "GetTime" }, PlayFabServer.calls);
        Assert.Equal(DateTime.MinValue, ServerTime.Instance.GetTime());
    }

    [Fact]
    public void APaidPurchaseLogsTheFieldsBuiltForItOnBothStores()
    {
        Start("Main Menu");
        // Paid marks are keyed by token for LogPurchase and by receipt for the Apple variant.
        BillingServer.MarkPaidForTest("tok");
        BillingServer.MarkPaidForTest("receipt");
        Analytics.LogPurchase("tok", "diamond_pack_100", 2f, "USD", "com.game");
        Analytics.LogPurchaseApple("receipt", "diamond_pack_500", 5f, "EUR", "com.game");
        Host.Run(Host.Dt);
        Assert.Equal(new[] { "tok", "receipt" }, BillingServer.verifications.Where(v => v.paid).Select(v => v.purchaseToken));
        Assert.Equal(new[] { "purchase product=diamond_pack_100 price=2 currency=USD package=com.game",
            "purchase product=diamond_pack_500 price=5 currency=EUR package=com.game" }, Fire());
        // Revenue is built with 2f.ToString(), so the expected text follows the runtime's number
        // formatting.
        var data = new Dictionary<string, string> { { "af_content_type", "inapp" }, { "af_quantity", "1" }, { "af_currency", "USD" }, { "af_revenue", 2f.ToString() }, { "screen", "mainmenu" } };
        Assert.Equal(data, AppsFlyer.events[0].Value);
        Assert.Equal("af_purchase", AppsFlyer.events[0].Key);
        // The second event shows currency is taken from each call rather than fixed.
        Assert.Equal("EUR", AppsFlyer.events[1].Value["af_currency"]);
    }

    [Fact]
    public void AConfigKeyMissingFromTheJsonLeavesItsArrayNull()
    {
        // Only levelUnlock is present; Json.NET leaves absent members at their defaults, so the
        // arrays stay null rather than empty.
        WarConfig war = JsonConvert.DeserializeObject<WarConfig>("{\"levelUnlock\": 4}");
        PVPConfig pvp = JsonConvert.DeserializeObject<PVPConfig>("{\"levelUnlock\": 2}");
        Assert.Equal((4, 2), (war.levelUnlock, pvp.levelUnlock));
        Assert.Null(war.zones);
        Assert.Null(war.rewards);
        Assert.Null(pvp.rewardList);
    }
}
