/*
 * Drives the Main Menu through taps to check the boss-mode tiles, the pre-start panel, boosters,
 * boss gifts, VIP details, the super offer, map info markers, the test menu and ship icons. Map
 * unlocks levels through the test menu and opens the map, and PreStart goes on to boss tile 1's
 * pre-start panel. Panels report their state as log lines, and Last picks the newest line for a
 * label. Progress and currencies are set and read straight from PlayerPrefs through Pref. The
 * numbers in the asserts are what those panels must show.
 */
using System.Collections.Generic;
using System.Linq;
using Billing;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuBossModeTests
{
    /// <summary>The Main Menu after the test menu's unlock, with the map shown.</summary>
    private static GameManager Map()
    {
        Play.Start("Main Menu");
        Host.Tap("BtnTestUnlock");
        Host.Tap("BtnCampaign");
        return Singleton<GameManager>.Instance;
    }

    /// <summary>The map, then boss tile 1's pre-start panel.</summary>
    private static GameManager PreStart()
    {
        GameManager gm = Map();
        Host.Tap("BtnBoss");
        Host.Tap("BtnBossTile1");
        return gm;
    }

    private static string Last(string label)
    {
        // Last throws when no line with that label exists, so a panel that logged nothing fails
        // the fact.
        return Play.Lines.Last(l => l.StartsWith(label + ":"));
    }

    private static int Pref(string key)
    {
        // A missing key reads as 0, the same as a stored 0.
        return PlayerPrefs.GetInt(key, 0);
    }

    /// <summary>SetupVip on the lobby's tier detail: benefit texts with tick sprites, then quantity, background, icon, name.</summary>
    private static string Vip(int tier, bool done)
    {
        // Children 0–2 are benefit rows holding a tick Image at child 0 and a Text at child 1.
        // Children 3–6 are the gift's quantity text, background image, icon image and name text.
        Transform d = GameObject.Find("DetailVip" + tier).transform;
        d.GetComponent<ElementDetailVip>().SetupVip(tier, done);
        string s = "";
        for (int i = 0; i < 3; i++)
        {
            s += d.GetChild(i).GetChild(1).GetComponent<Text>().text + " " + d.GetChild(i).GetChild(0).GetComponent<Image>().sprite.name + "; ";
        }
        return s + d.GetChild(3).GetComponent<Text>().text + " " + d.GetChild(4).GetComponent<Image>().sprite.name + " "
            + d.GetChild(5).GetComponent<Image>().sprite.name + " " + d.GetChild(6).GetComponent<Text>().text;
    }

    [Fact]
    public void BossModeOpensTheBossTilesAndAPlayableTileOpensItsPreStart()
    {
        GameManager gm = Map();
        Assert.True(Host.Tap("BtnBoss"));
        Assert.Equal("PanelMapLoaderModeBoss: shown, Boss1 0/3 open, Boss2 0/3 locked, Boss3 0/3 locked, Boss4 0/3 locked, Boss5 0/3 locked", Last("PanelMapLoaderModeBoss"));
        // BtnBossLock3 exists because tile 3 is locked, and tapping it only shows a dialog.
        Assert.True(Host.Tap("BtnBossLock3"));
        Assert.Equal("dialog: \"Attention: Beat boss 2 of the previous stage to unlock this boss.\"", Last("dialog"));
        Assert.True(Host.Tap("BtnBossTile1"));
        // Boss tile 1 selects level 0 in BossMode.
        Assert.Equal(0, gm.profileUser.GetCurrentLevelSelect());
        Assert.Equal(GameMode.BossMode, gm.profileUser.GetCurrentGameModeSelect());
        Assert.Equal("PreStartModeBoss: shown, Easy selected, Normal locked, Heroeic locked; rewards Coin x500 MaterialGear x5 Nut x5 Gas x3 DarkBat x5;"
            + " boosters Shield 0/3 at 200 Missle 0/3 at 250 Pow 0/3 at 300 Hp 0/3 at 150", Last("PreStartModeBoss"));
        Assert.True(Host.Tap("BtnModeNormal"));
        Assert.Contains("Heroeic locked (Complete Easy to unlock this mode.)", Last("PreStartModeBoss"));
        // Tapping a locked mode shows its unlock hint and hides the play button.
        Assert.Null(GameObject.Find("BtnPlayBoss"));
        PlayerPrefs.SetInt("Coin", 250);
        // Exactly 250 coins buy one Missle booster, which leaves 0 coins and counts as one bomb.
        Assert.True(Host.Tap("BtnBuyMissle"));
        Assert.Equal(0, gm.profileUser.GetCoin());
        Assert.Equal(1, gm.profileUser.GetBomb());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PlayFightsTheChosenBossAndAWinGrantsItsRewardsAndOpensTheNextMode()
    {
        GameManager gm = PreStart();
        Assert.True(Host.Tap("BtnPlayBoss"));
        Assert.Contains("scene loaded: GamePlay", Play.Lines);
        Host.Tap("TapToStart");
        Assert.True(Play.Until(() => Play.Lines.Contains("game state: Win"), 60));
        Assert.Contains("bosses: MinibossQ1 (2 guns)", Play.Lines);
        int coins = GameController.Instance.data.coin;
        Host.Command("load Main Menu");
        // A boss win stores progress 1 for boss 0, the run's coins, and 5 each of MaterialGear and
        // DarkBat fragments.
        Assert.Equal((1, coins, 5, 5), (Pref("LevelBoss_0"), Pref("Coin"), Pref("MaterialGear"), Pref("Fragment_" + (int)TypeAircraft.DarkBatAircraft)));
        Assert.True(coins > 500);
        Host.Tap("BtnCampaign");
        Host.Tap("BtnBoss");
        Assert.StartsWith("PanelMapLoaderModeBoss: shown, Boss1 1/3 open, Boss2 0/3 locked", Last("PanelMapLoaderModeBoss"));
        // Progress 2 makes Heroeic the selected mode; winning it gives 3, opens boss 1 at 0 and
        // leaves boss 2's key unset.
        PlayerPrefs.SetInt("LevelBoss_0", 2);
        Host.Tap("BtnBossTile1");
        Assert.StartsWith("PreStartModeBoss: shown, Easy completed, Normal completed, Heroeic selected", Last("PreStartModeBoss"));
        Host.Tap("BtnPlayBoss");
        Play.Lines.Clear();
        Host.Tap("TapToStart");
        Assert.True(Play.Until(() => Play.Lines.Contains("game state: Win"), 60));
        Assert.Equal((3, 0, -1), (Pref("LevelBoss_0"), PlayerPrefs.GetInt("LevelBoss_1", -1), PlayerPrefs.GetInt("LevelBoss_2", -1)));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BossTilesAreLockedBelowZeroPlayableFromZeroToTwoAndCompletedFromThree()
    {
        GameManager gm = Map();
        PlayerPrefs.SetInt("LevelBoss_0", -1);
        PlayerPrefs.SetInt("LevelBoss_1", 0);
        PlayerPrefs.SetInt("LevelBoss_2", 2);
        PlayerPrefs.SetInt("LevelBoss_3", 3);
        Host.Tap("BtnBoss");
        // Progress -1 shows locked, 0 to 2 shows open with that count, and 3 shows done.
        Assert.Equal("PanelMapLoaderModeBoss: shown, Boss1 0/3 locked, Boss2 0/3 open, Boss3 2/3 open, Boss4 3/3 done, Boss5 0/3 locked", Last("PanelMapLoaderModeBoss"));
        // Locked and done tiles do not respond to taps, and lock buttons exist only on locked
        // tiles.
        Assert.False(Host.Tap("BtnBossTile1"));
        Assert.False(Host.Tap("BtnBossTile4"));
        Assert.False(Host.Tap("BtnBossLock2"));
        Assert.False(Host.Tap("BtnBossLock4"));
        Assert.True(Host.Tap("BtnBossTile3"));
        Assert.Equal(2, gm.profileUser.GetCurrentLevelSelect());
        Assert.StartsWith("PreStartModeBoss: shown, Easy completed, Normal completed, Heroeic selected;", Last("PreStartModeBoss"));
    }

    [Fact]
    public void ModesAreCompletedBelowTheBossProgressSelectedAtItAndLockedAbove()
    {
        Map();
        PlayerPrefs.SetInt("LevelBoss_0", 1);
        Host.Tap("BtnBoss");
        Host.Tap("BtnBossTile1");
        Assert.StartsWith("PreStartModeBoss: shown, Easy completed, Normal selected, Heroeic locked;", Last("PreStartModeBoss"));
        // Progress 1 selects Normal and saves mode index 1 to CurrentModeSelect.
        Assert.Equal(1, Pref("CurrentModeSelect"));
        Assert.False(Host.Tap("BtnModeEasy"));
        Assert.True(Host.Tap("BtnModeHeroeic"));
        Assert.Contains("Heroeic selected locked (Complete Normal to unlock this mode.)", Last("PreStartModeBoss"));
        Assert.Null(GameObject.Find("BtnPlayBoss"));
        // An out-of-range saved mode is replaced with 1 when Normal is tapped.
        PlayerPrefs.SetInt("CurrentModeSelect", 9);
        Assert.True(Host.Tap("BtnModeNormal"));
        Assert.StartsWith("PreStartModeBoss: shown, Easy completed, Normal selected, Heroeic locked;", Last("PreStartModeBoss"));
        Assert.NotNull(GameObject.Find("BtnPlayBoss"));
        Assert.Equal(1, Pref("CurrentModeSelect"));
    }

    [Fact]
    public void BoostersAreCappedAtThreeAndTooFewCoinsSpendNothing()
    {
        GameManager gm = PreStart();
        PlayerPrefs.SetInt("Coin", 700);
        for (int i = 0; i < 3; i++)
        {
            Assert.True(Host.Tap("BtnBuyShield"));
        }
        // Three shields at 200 cost 600 of the 700 coins; a fourth is refused at the cap of three.
        Assert.False(Host.Tap("BtnBuyShield"));
        Assert.Equal(3, gm.profileUser.GetShield());
        Assert.Equal(100, gm.profileUser.GetCoin());
        Assert.Contains("boosters Shield 3/3 at 200 Missle 0/3", Last("PreStartModeBoss"));
        Assert.True(Host.Tap("BtnBuyMissle"));
        // A 250-coin Missle with 100 coins opens the not-enough panel and spends nothing.
        Assert.Equal("PanelNotEnoughResources: shown, not enough Coin", Last("PanelNotEnoughResources"));
        Assert.Equal(100, gm.profileUser.GetCoin());
        Assert.Equal(0, gm.profileUser.GetBomb());
    }

    [Fact]
    public void GiftsScaleByZoneFollowThePvpAndDarkBatRulesAndSaveWhatIsShown()
    {
        PreStart();
        Assert.Contains("rewards Coin x500 MaterialGear x5 Nut x5 Gas x3 DarkBat x5;", Last("PreStartModeBoss"));
        Host.Tap("BtnModeNormal");
        // Normal doubles the Easy amounts and gives PvPCoin x20 in place of the DarkBat reward.
        Assert.Contains("rewards Coin x1000 MaterialGear x10 Nut x10 Gas x6 PvPCoin x20;", Last("PreStartModeBoss"));
        PlayerPrefs.SetInt("ShipUpgrade_0", 1);
        Host.Tap("BtnModeEasy");
        // With ShipUpgrade_0 set, Easy shows PvPCoin x10 instead of DarkBat x5.
        Assert.Contains("rewards Coin x500 MaterialGear x5 Nut x5 Gas x3 PvPCoin x10;", Last("PreStartModeBoss"));
        // Level 11 is zone index 1: everything but PvP coins doubles.
        PlayerPrefs.SetInt("CurrentLevelSelect", 11);
        PreStartModeBoss pre = Singleton<UIMainMenuController>.Instance.preStartModeBoss;
        // SetUpReward(1) reads the level from CurrentLevelSelect. It doubles the Normal amounts,
        // so Coin 1000 becomes 2000, while PvPCoin stays 20.
        pre.SetUpReward(1);
        Host.Run(Host.Dt);
        Assert.Contains("rewards Coin x2000 MaterialGear x20 Nut x20 Gas x12 PvPCoin x20;", Last("PreStartModeBoss"));
        ((List<ElementGiftBossMode>)Kit.Get(pre, "listGift")).ForEach(g => g.SaveGift());
        // SaveGift writes what the panel shows, PvPCoin going to PvpMedal. Fragment_5 is expected
        // to stay 0, and coins also reach the GameController data.
        Assert.Equal(new[] { 2000, 20, 20, 12, 20, 0 }, new[] { "Coin", "MaterialGear", "Nut", "Gas", "PvpMedal", "Fragment_5" }.Select(Pref));
        Assert.Equal(2000, Singleton<GameController>.Instance.data.coin);
    }

    [Fact]
    public void VipDetailShowsItsBenefitsTickAndFromTierTwoItsGift()
    {
        Play.Start("Main Menu");
        // A done tier shows Tick0 and an unfinished one Tick1. Tiers 2 and 6 fill their gift
        // quantity, background, icon and name.
        Assert.Equal("Max energy 40 Tick0; +10% coins from levels Tick0; No ads Tick0; x2 BGProduct8 GiftRare_Chests Rare Chests", Vip(2, true));
        Assert.Equal("Max energy 60 Tick1; +30% coins from levels Tick1; No ads Tick1; x3 BGProduct9 GiftEpic_Chests Epic Chests", Vip(6, false));
    }

    [Fact]
    public void VipBenefitsTakeTheirConfigValueOnlyWhereThereIsOne()
    {
        Play.Start("Main Menu");
        // Tier 0 has no coin or ad benefit in the config, so those rows read "No extra benefit".
        // Tiers 0 and 1 leave the gift texts empty with the default BgIcon and IconGift.
        Assert.Equal("Max energy 30 Tick1; No extra benefit Tick1; No extra benefit Tick1;  BgIcon IconGift ", Vip(0, false));
        Assert.Equal("Max energy 35 Tick0; +5% coins from levels Tick0; No ads Tick0;  BgIcon IconGift ", Vip(1, true));
        Assert.StartsWith("Max energy 45 Tick0; +15% coins from levels Tick0; No ads Tick0; x5 BGProduct7", Vip(3, true));
    }

    [Fact]
    public void SuperOfferGoOpensTheIapPanelWhosePurchaseIsUnpaidAndClosesThePopup()
    {
        Play.Start("Main Menu");
        // Resetting the billing server keeps purchase lines from earlier facts out of this one.
        BillingServer.ResetForTest();
        GameManager gm = Singleton<GameManager>.Instance;
        Assert.True(gm.isShowSupperOffer);
        bool popped = false;
        // The pushed action shows that Go pops the close stack, which must end up empty.
        gm.m_objectCloseStack.Push(() => popped = true);
        Assert.True(Host.Tap("BtnOfferGo"));
        Host.Run(Host.Dt);
        Assert.Contains("PanelIAP shown", Play.Lines);
        Assert.Contains("SupperOfferDiamond hidden", Play.Lines);
        Assert.Null(GameObject.Find("SupperOfferDiamond"));
        Assert.True(popped);
        Assert.Empty(gm.m_objectCloseStack);
        Assert.True(Host.Tap("BtnBuyIAP"));
        Host.Run(Host.Dt);
        Assert.Contains("purchase: diamond_pack_100 unpaid", Play.Lines);
        // An unpaid purchase adds no diamonds.
        Assert.Equal(0, Pref("Diamond"));
    }

    [Fact]
    public void SuperOfferSavesTheDontShowToggleOnEitherButton()
    {
        Play.Start("Main Menu");
        GameObject.Find("TgDontShow").GetComponent<Toggle>().isOn = true;
        Assert.True(Host.Tap("BtnOfferClose"));
        Host.Run(Host.Dt);
        Assert.Equal(1, Pref("DontShowSupperOffToDay"));
        Assert.Null(GameObject.Find("SupperOfferDiamond"));
        Play.Start("Main Menu");
        PlayerPrefs.SetInt("DontShowSupperOffToDay", 1);
        GameObject.Find("TgDontShow").GetComponent<Toggle>().isOn = false;
        Assert.True(Host.Tap("BtnOfferGo"));
        // Go writes the toggle's off state as 0, replacing the 1 stored just before, so the toggle
        // is saved from either button.
        Assert.Equal(0, PlayerPrefs.GetInt("DontShowSupperOffToDay", -1));
    }

    [Fact]
    public void MapInfoMarkersOpenTheirPopupsWithTypeLevelAndMode()
    {
        Map();
        Assert.True(Host.Tap("BtnInfoFrag"));
        Assert.Equal("PopupInfoFragShip: shown, Frag_Linnet, level 3", Last("PopupInfoFragShip"));
        // The Level14 marker has no named button, so its Button is clicked directly and a frame is
        // run to let the popup show.
        GameObject.Find("Level14").GetComponentInChildren<InfoBoxRewardShip>().GetComponentInChildren<Button>().onClick.Invoke();
        Host.Run(Host.Dt);
        Assert.Equal("PopupInfoRewardShip: shown, LarkAircraft, level 14, Normal", Last("PopupInfoRewardShip"));
    }

    [Fact]
    public void TestMenuCommandIsAButtonWithItsTextThatRunsTheAction()
    {
        Play.Start("Main Menu");
        GameObject item = GameObject.Find("BtnTestUnlock");
        Assert.Equal("Unlock levels 1-10", item.GetComponent<Text>().text);
        Assert.Same(SingletonUICanvas<TestMenu>.Instance.menuContainer.transform, item.transform.parent);
        Assert.True(Host.Tap("BtnTestUnlock"));
        // The unlock command raises the level reached to 11.
        Assert.Contains("level reached: 11", Play.Lines);
    }

    [Fact]
    public void ShipIconIsTheSkinOnlyWhenTheSkinFlagIsOne()
    {
        Play.Start("Main Menu");
        DataUIConfig ui = Singleton<GameManager>.Instance.dataUI;
        Assert.Equal("ShipEnable2", ui.GetIconShip(2).name);
        PlayerPrefs.SetInt("SkinShip_2", 1);
        Assert.Equal("Skin2", ui.GetIconShip(2).name);
        PlayerPrefs.SetInt("SkinShip_2", 2);
        // A skin flag of 2 falls back to the enabled icon just like 0; only 1 shows the skin.
        Assert.Equal("ShipEnable2", ui.GetIconShip(2).name);
    }
}
