/*
 * Drives the main menu's campaign map through the host. Each test starts the Main Menu scene and
 * seeds PlayerPrefs with the reached level, stars and flags. It then taps named buttons and checks
 * three things: the lines the game prints into Play.Lines, the prefs it writes, and the engine's
 * exception list. Menu starts the scene first and only then writes prefs, so the map sees them
 * when BtnCampaign opens it. Tests that change static state, such as the remote tutorial defaults
 * or the server's online flag, restore it in finally blocks, since tests run one at a time against
 * shared singletons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrivaNix;
using Firebase.RemoteConfig;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuMapTests
{
    /// <summary>
    /// These shortcuts are evaluated on every access rather than cached, so each read goes through
    /// the singleton anew.
    /// </summary>
    static GameManager Gm => Singleton<GameManager>.Instance;
    static MapLoader Map => Singleton<UIMainMenuController>.Instance.mapLoader;
    static DialogAttentionController Dialog => DialogAttentionController.Instance;

    /// <summary>A fresh Main Menu with the level reached and three Easy stars on levels 1..starred.</summary>
    static void Menu(int reached, int starred = 0)
    {
        Play.Start("Main Menu");
        PlayerPrefs.SetInt("LevelReached", reached);
        // Star keys are Star_<level>_<difficulty>, and three stars on each of levels 1..starred
        // give 3 × starred. For example, starred 10 makes the 30 seen in the star box tests.
        for (int l = 1; l <= starred; l++)
        {
            PlayerPrefs.SetInt("Star_" + l + "_0", 3);
        }
    }

    /// <summary>
    /// Counts printed lines that start with the prefix. It is used where a screen must appear a set
    /// number of times, not just at least once.
    /// </summary>
    static int Count(string prefix) => Play.Lines.Count(l => l.StartsWith(prefix));

    /// <summary>
    /// GameObject.Find returns only active objects, so this is false for a hidden panel as well as
    /// a missing one.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// Reads the bundled remote_config.json defaults, overrides show_Tut_StartGame and installs the
    /// result as the remote config defaults. Tests that turn it on restore false in finally so
    /// later tests see the stock value.
    /// </summary>
    static void RemoteTutorial(bool on)
    {
        var d = JsonConvert.DeserializeObject<Dictionary<string, object>>(Kit.ReadData("remote_config.json"));
        d["show_Tut_StartGame"] = on;
        FirebaseRemoteConfig.SetDefaults(d);
    }

    [Fact]
    public void LevelMapShowsUnlockedLevelsStarsArrowMarkersAndModes()
    {
        Play.Start("Main Menu");
        // After BtnTestUnlock the map reports 11 of 20 levels open and three stars on each of
        // levels 1..10.
        Assert.True(Host.Tap("BtnTestUnlock"));
        // Extra stars on level 2 at difficulties 1 and 2 add to its three Easy stars: 3 + 1 + 1 =
        // 5. The pass total becomes 10 × 3 + 2 = 32.
        PlayerPrefs.SetInt("Star_2_1", 1);
        PlayerPrefs.SetInt("Star_2_2", 1);
        Assert.True(Host.Tap("BtnCampaign"));
        string stars = string.Join(" ", Enumerable.Range(1, 10).Select(l => l + (l == 2 ? ":x5" : ":x3")));
        Assert.Contains("map levels: 11 of 20 unlocked, stars " + stars, Play.Lines);
        Assert.Contains("map arrow: level 11 cloud at Level11, scroll -1280", Play.Lines);
        Assert.Contains("map markers: box device 5,12,18; frag 3,6,9,13,16,19; ship 7,14", Play.Lines);
        Assert.Contains("map star pass: 32/40", Play.Lines);
        Assert.Contains("map modes: PVP on, Endless on, Boss on, War on", Play.Lines);
        // Opens the fragment info popup for level 3, the first entry in the frag marker list.
        Assert.True(Host.Tap("BtnInfoFrag"));
        Assert.Contains("PopupInfoFragShip: shown, Frag_Linnet, level 3", Play.Lines);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ModeButtonsOpenTheirScreensAndBackEndsTheTutorialHint()
    {
        Menu(11);
        // With the end-of-tutorial flag set, opening the map shows the tutorial hint after a short
        // wait, run here as 0.6 s.
        Gm.tutorialController.isEndTutPlay = true;
        Assert.True(Host.Tap("BtnCampaign"));
        Host.Run(0.6f);
        Assert.Contains("TutorialView shown", Play.Lines);
        Assert.True(Host.Tap("BtnPVP"));
        // The lobby is closed and reopened from BtnPVPMenu, so both entry points are counted,
        // giving two lobby showings.
        Assert.True(Host.Tap("BtnClosePanelPvpLobby"));
        Assert.True(Host.Tap("BtnPVPMenu"));
        Assert.Equal(2, Count("PanelPvpLobby shown"));
        Assert.True(Host.Tap("BtnWar"));
        // War first shows the waiting canvas. The lobby line appears once the session request
        // completes within 0.1 s, carrying the server's current session counter.
        Assert.Contains("WaitingCanvas shown", Play.Lines);
        Host.Run(0.1f);
        Assert.Contains("War_Lobby: shown, session " + BrivaNixServer.sessionCounter + " zone 0", Play.Lines);
        Assert.True(Host.Tap("BtnEndless"));
        Assert.Contains("PanelPrestartEndless shown", Play.Lines);
        Assert.True(Host.Tap("BtnBoss"));
        Assert.Equal(1, Count("PanelMapLoaderModeBoss: shown"));
        Assert.True(Host.Tap("BtnShopPvP"));
        Assert.Contains("PanelShopPvP shown", Play.Lines);
        // Back hides the map and the hint and clears isEndTutPlay.
        Assert.True(Host.Tap("BtnBack"));
        Assert.Contains("MapLoader hidden", Play.Lines);
        Assert.Contains("TutorialView hidden", Play.Lines);
        Assert.False(Gm.tutorialController.isEndTutPlay);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void StarRewardBoxClaimsOncePerShowingAndEachClosePopsTheStack()
    {
        // Ten levels at three stars give 30 stars against the first milestone of 10, so the box is
        // claimable for 5 diamonds.
        Menu(11, 10);
        Assert.True(Host.Tap("BtnCampaign"));
        Assert.True(Host.Tap("BtnRewardStar"));
        Assert.Contains("PopupStarsBox: shown, <color=#FFE300FF>30</color>/10 x5, can claim", Play.Lines);
        // Opening the popup pushes it on the game manager's close stack. Each path that closes it
        // must pop it again, which the empty-stack asserts check.
        Assert.Contains("close stack: 1", Play.Lines);
        // The button is fetched before the tap because the popup hides after a claim, and
        // GameObject.Find would no longer see it.
        Button claim = GameObject.Find("BtnClaimStars").GetComponent<Button>();
        Assert.True(Host.Tap("BtnClaimStars"));
        // This is a second click on the same showing. Diamonds stay at 5, so a showing pays out
        // once.
        claim.onClick.Invoke();
        Host.Run(0.1f);
        Assert.Equal(5, PlayerPrefs.GetInt("Diamond"));
        Assert.Equal(1, PlayerPrefs.GetInt("ProgressStarReward"));
        // Progress 1 moves the target to 15 stars for 15 diamonds. Thirty stars still clear it, so
        // the box is ready again.
        Assert.Contains("map star box: <color=#FFE300FF>30</color>/15 for x15, ready", Play.Lines);
        Assert.Contains("PopupStarsBox hidden", Play.Lines);
        Assert.Empty(Gm.m_objectCloseStack);
        Assert.True(Host.Tap("BtnRewardStar"));
        // Closing without claiming also pops the stack.
        Assert.True(Host.Tap("BtnCloseStars"));
        Assert.Empty(Gm.m_objectCloseStack);
        Assert.True(Host.Tap("BtnRewardStar"));
        Assert.True(Host.Tap("BtnClaimStars"));
        // The third showing claims the second milestone: 5 + 15 = 20 diamonds.
        Assert.Equal(20, PlayerPrefs.GetInt("Diamond"));
        Assert.Empty(Gm.m_objectCloseStack);
    }

    [Fact]
    public void TappingALevelStoresItAndOpensTheChooseLevelPanel()
    {
        Menu(11, 10);
        // The mode is preset to Endless, so the panel's Campaign label shows that a map tap
        // switches the selection back.
        Gm.profileUser.SetCurrentGameModeSelect(GameMode.Endless);
        Assert.True(Host.Tap("BtnCampaign"));
        // Level 12 is past the reached level 11, so its button cannot be tapped.
        Assert.False(Host.Tap("BtnLevel12"));
        Assert.True(Host.Tap("BtnLevel7"));
        Assert.Contains("PanelChooseLevel: shown, level 7, Campaign", Play.Lines);
        Assert.Equal(7, Gm.profileUser.GetCurrentLevelSelect());
    }

    [Fact]
    public void StarMilestonesStepByFiveThenEightAndDiamondsCapAt50()
    {
        // Fourteen starred levels give 42 stars. With progress 5 the target is 38 for 50 diamonds,
        // so the box is ready.
        Menu(15, 14);
        PlayerPrefs.SetInt("ProgressStarReward", 5);
        Assert.True(Host.Tap("BtnCampaign"));
        Assert.Contains("map star box: <color=#FFE300FF>42</color>/38 for x50, ready", Play.Lines);
        Assert.True(Host.Tap("BtnRewardStar"));
        Assert.True(Host.Tap("BtnClaimStars"));
        Assert.Equal(50, PlayerPrefs.GetInt("Diamond"));
        // Progress 6 moves the target by 8 to 46 while the payout stays at 50. With 42 stars the
        // popup says not yet and the claim button cannot be tapped.
        Assert.Contains("map star box: <color=#FFE300FF>42</color>/46 for x50", Play.Lines);
        Assert.True(Host.Tap("BtnRewardStar"));
        Assert.Contains("PopupStarsBox: shown, <color=#FFE300FF>42</color>/46 x50, not yet", Play.Lines);
        Assert.False(Host.Tap("BtnClaimStars"));
        // Progress 4 gives a target of 30 and 45 diamonds. The targets traced here are 10, 15, 30,
        // 38 and 46, and the payout is 45 at progress 4 and 50 at 5 and 6.
        PlayerPrefs.SetInt("ProgressStarReward", 4);
        // Refreshes the box label without reopening the map.
        Map.SetProgressRewardStar();
        Host.Run(0.02f);
        Assert.Contains("map star box: <color=#FFE300FF>42</color>/30 for x45, ready", Play.Lines);
    }

    [Fact]
    public void EachModeUnlocksOnlyAboveItsLevelWithItsNoticeAndDialog()
    {
        Menu(1);
        Assert.True(Host.Tap("BtnCampaign"));
        // At level 1 every mode button is grey.
        Assert.Contains("map modes: PVP grey, Endless grey, Boss grey, War grey", Play.Lines);
        // Each entry holds the button, the level that must be passed, the notice pref set on
        // unlock and the screen the button opens.
        var modes = new[] { ("BtnPVP", 3, "NotiPVP", "PanelPvpLobby"), ("BtnEndless", 4, "NotiEndless", "PanelPrestartEndless"),
            ("BtnBoss", 5, "NotiModeBoss", "PanelMapLoaderModeBoss"), ("BtnWar", 10, "NotiWarZone", "War_Lobby") };
        foreach (var (btn, lvl, noti, panel) in modes)
        {
            // Each mode is checked at its own level, where it is still locked, and one above,
            // where it is open. A mode unlocks only once LevelReached exceeds its level.
            for (int l = lvl; l <= lvl + 1; l++)
            {
                bool open = l > lvl;
                PlayerPrefs.SetInt("LevelReached", l);
                // Show(true) is called again for each level so the map reflects the pref just
                // written.
                Map.Show(true);
                Assert.Equal(open, GameObject.Find(btn).GetComponent<Image>().sprite.name.EndsWith("Enable"));
                Assert.Equal(open ? 1 : 0, PlayerPrefs.GetInt(noti));
                // Closes the unlock dialog if one came up. The result is ignored because only the
                // open case raises a dialog.
                Host.Tap("BtnCloseDialog");
                if (panel != "")
                {
                    Assert.True(Host.Tap(btn));
                    Host.Run(0.1f);
                    Assert.Equal(open, Shown(panel));
                    // A locked button shows the attention dialog instead of the screen, with text
                    // starting "Pass level" and the mode's level.
                    Assert.Equal(!open, Shown("DialogAttentionController") && Dialog.txtContent.text.StartsWith("Pass level " + lvl + " "));
                }
            }
        }
    }

    [Fact]
    public void UnlockNoticesShowOnceAndWaitForTheRatePrompt()
    {
        Menu(11, 10);
        // While a rate prompt is pending, opening the map writes no notice prefs and shows no
        // dialog.
        Gm.isShowRateGame = true;
        Assert.True(Host.Tap("BtnCampaign"));
        Assert.DoesNotContain(Play.Lines, l => l.StartsWith("dialog: \""));
        Assert.Equal(0, PlayerPrefs.GetInt("NotiPVP"));
        // Closing the rate prompt lets the notices run. All four prefs become 1, and one dialog
        // line appears: the War one.
        EventManager.Instance.Raise(new EventCloseRateGame());
        Host.Run(0.02f);
        Assert.Contains("dialog: \"Attention: War mode is unlocked!\"", Play.Lines);
        Assert.All(new[] { "NotiPVP", "NotiEndless", "NotiModeBoss", "NotiWarZone" }, k => Assert.Equal(1, PlayerPrefs.GetInt(k)));
        Assert.True(Host.Tap("BtnCloseDialog"));
        Assert.True(Host.Tap("BtnBack"));
        // With the map closed, the same event leaves the cleared pref at 0.
        PlayerPrefs.SetInt("NotiPVP", 0);
        EventManager.Instance.Raise(new EventCloseRateGame());
        Assert.Equal(0, PlayerPrefs.GetInt("NotiPVP"));
        // After RateGame is set to 2, reopening the map shows the PvP notice directly, since only
        // its pref was cleared.
        PlayerPrefs.SetInt("RateGame", 2);
        Assert.True(Host.Tap("BtnCampaign"));
        Assert.Contains("dialog: \"Attention: PvP mode is unlocked!\"", Play.Lines);
        Assert.True(Host.Tap("BtnCloseDialog"));
        Assert.True(Host.Tap("BtnBack"));
        Assert.True(Host.Tap("BtnCampaign"));
        // There are two dialog lines in total, War then PvP. The last open adds none because every
        // notice pref is 1 again.
        Assert.Equal(2, Count("dialog: \""));
    }

    [Fact]
    public void ZoneGateShowsNotEnoughStarsOrComingSoon()
    {
        // Six levels at three stars give 18 of the 20 needed for zone 2, so the gate stands and
        // the arrow stops at level 10.
        Menu(11, 6);
        Assert.True(Host.Tap("BtnCampaign"));
        Assert.Contains("ZoneGate1 shown", Play.Lines);
        Assert.Contains("map arrow: level 10 normal at Level10, scroll -1280", Play.Lines);
        Assert.Contains("map star pass: 18/20", Play.Lines);
        Assert.True(Host.Tap("BtnZoneGate1"));
        Assert.Contains("dialog: \"Attention: You need 20 stars to unlock zone 2.\"", Play.Lines);

        Menu(11, 6);
        // Two Easy stars on level 7 bring the total to 20, which removes the gate. The pass
        // counter then targets the next zone's 40.
        PlayerPrefs.SetInt("Star_7_0", 2);
        Assert.True(Host.Tap("BtnCampaign"));
        Assert.DoesNotContain("ZoneGate1 shown", Play.Lines);
        Assert.Contains("map star pass: 20/40", Play.Lines);

        // Level 21 is reached with 14 × 3 + 1 = 43 stars. The second gate shows, and tapping it
        // reports that new levels are coming soon.
        Menu(21, 14);
        PlayerPrefs.SetInt("Star_20_0", 1);
        Assert.True(Host.Tap("BtnCampaign"));
        Assert.Contains("ZoneGate2 shown", Play.Lines);
        Assert.Contains("map arrow: level 20 normal at Level20, scroll -2432", Play.Lines);
        Assert.True(Host.Tap("BtnZoneGate2"));
        Assert.Contains("dialog: \"Attention: New levels are coming soon!\"", Play.Lines);
    }

    [Fact]
    public void WarShowsCannotConnectOnAnErrorAndNoInternetOffline()
    {
        Menu(11);
        Assert.True(Host.Tap("BtnCampaign"));
        // Closing the session makes the War request fail with the cannot-connect popup.
        BrivaNixServer.CloseSession();
        Assert.True(Host.Tap("BtnWar"));
        Host.Run(0.1f);
        Assert.Contains("popup: \"Cannot connect: Cannot connect to the server. Please try again.\"", Play.Lines);
        Assert.True(Host.Tap("BtnClosePopup"));
        // Offline is a static flag on BrivaNixServer. The finally block restores it even if an
        // assert inside fails, so later tests can connect.
        BrivaNixServer.online = false;
        try
        {
            Assert.True(Host.Tap("BtnWar"));
            Host.Run(0.1f);
        }
        finally
        {
            BrivaNixServer.online = true;
        }
        Assert.Contains("popup: \"No internet: Check your internet connection and try again.\"", Play.Lines);
        // Both failed attempts hide the waiting canvas, and no lobby is ever shown.
        Assert.Equal(2, Count("WaitingCanvas hidden"));
        Assert.DoesNotContain(Play.Lines, l => l.StartsWith("War_Lobby: shown"));
    }

    [Fact]
    public void FragReceiveCountsResetOncePerNewDay()
    {
        Menu(4);
        // Marks three receipts for the fragment on level 3, slots 0..2, and stores today's time.
        // Level 3 then drops out of the frag markers.
        for (int i = 0; i < 3; i++)
        {
            PlayerPrefs.SetInt("ReceiveFragShip_3_" + i, 1);
        }
        PlayerPrefs.SetString("TimeLoginReceiveFragShip", DateTime.Now.ToString());
        Assert.True(Host.Tap("BtnCampaign"));
        Assert.Contains("map markers: box device 5,12,18; frag 6,9,13,16,19; ship 7,14", Play.Lines);
        // A stored time from the previous day makes the next Show reset the counts to 0.
        PlayerPrefs.SetString("TimeLoginReceiveFragShip", DateTime.Now.AddDays(-1).ToString());
        Map.Show(true);
        Assert.Equal(0, PlayerPrefs.GetInt("ReceiveFragShip_3_2"));
        // A second Show on the same day keeps the count at 1, so the reset happens once per day.
        PlayerPrefs.SetInt("ReceiveFragShip_3_2", 1);
        Map.Show(true);
        Assert.Equal(1, PlayerPrefs.GetInt("ReceiveFragShip_3_2"));
    }

    [Fact]
    public void CampaignOnlyPlayBelowLevel3ShowsSettingsAndHidesTheModes()
    {
        Menu(2);
        TutorialController tut = Gm.tutorialController;
        // With the remote default off, campaign-only play starts unset.
        Assert.False(tut.isOnlyPlayCampaign);
        RemoteTutorial(true);
        try
        {
            // With the remote flag on and LevelReached at 2, CheckTutorial turns on campaign-only
            // play.
            tut.CheckTutorial();
            Assert.True(tut.isOnlyPlayCampaign);
            Assert.True(Host.Tap("BtnCampaign"));
            // In campaign-only play the map offers only Settings and hides Back, while the Tut
            // object is visible.
            Assert.Contains("map modes: Settings on", Play.Lines);
            Assert.False(Shown("BtnBack"));
            Assert.True(Shown("Tut"));
            Assert.True(Host.Tap("BtnSetting"));
            Assert.Contains("PanelSetting shown", Play.Lines);
            // Reaching level 3 ends campaign-only play on the next check.
            PlayerPrefs.SetInt("LevelReached", 3);
            tut.CheckTutorial();
            Assert.False(tut.isOnlyPlayCampaign);
        }
        finally
        {
            RemoteTutorial(false);
        }
    }

    [Fact]
    public void EndOfCampaignOnlyPlayPointsAtBackOnceAcrossSceneLoads()
    {
        Play.Start("Main Menu");
        RemoteTutorial(true);
        try
        {
            // Reloading the scene with the flag on puts the tutorial controller in campaign-only
            // play.
            Host.Command("load Main Menu");
            Assert.True(Gm.tutorialController.isOnlyPlayCampaign);
            // After level 3 and another reload, the first map visit shows a hint pointing at Back.
            // After Back it does not show again, so only one TutorialView line is counted.
            PlayerPrefs.SetInt("LevelReached", 3);
            Host.Command("load Main Menu");
            Assert.True(Host.Tap("BtnCampaign"));
            Host.Run(1);
            Assert.Contains("TutorialView shown", Play.Lines);
            Assert.True(Host.Tap("BtnBack"));
            Assert.Contains("TutorialView hidden", Play.Lines);
            Assert.True(Host.Tap("BtnCampaign"));
            Host.Run(1);
            Assert.Equal(1, Count("TutorialView shown"));
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            RemoteTutorial(false);
        }
    }
}
