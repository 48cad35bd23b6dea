// The "Main Menu" scene built in code in place of the scene and prefab files: the lobby, the level
// map, the mode buttons, boss mode, the popups and the singletons they look up (art is blank).
using System;
using System.Collections.Generic;
using System.Linq;
using BrivaNix;
using Billing;
using UnityEngine;
using UnityEngine.UI;

public static class MainMenuScene
{
    /// <summary>
    /// Builds each part inactive, fills its fields, then activates the singletons before their
    /// users: PlayerDataManager and SoundManager, GameManager, the menu controller, PvP and the
    /// popups. The level map stays hidden until the lobby's campaign button shows it, so it wakes
    /// after GameManager's Start has run the tutorial check. The BrivaNix server stand-in is left
    /// with a war session open, so War past its unlock level opens the War lobby.
    /// </summary>
    public static void Build()
    {
        // The camera comes first because BuildMenu hands it to the menu controller as mainCam.
        Camera cam = Shared.BuildCamera();
        Kit.Obj("PlayerDataManager").AddComponent<PlayerDataManager>();
        Kit.Obj("SoundManager").AddComponent<SoundManager>();

        GameManager gm = Shared.BuildGameManager();
        BuildTutorial(gm);
        // The boss controller lives on the GameManager's object, so it wakes when that object is
        // activated further down. It must exist before BuildMenu, which gives it its tile list.
        ModeBossController modeBoss = gm.gameObject.AddComponent<ModeBossController>();
        gm.modeBossController = modeBoss;

        UIMainMenuController ui = BuildMenu(cam, modeBoss);
        // The map takes its level and zone counts from the GameManager's DataPlayer. Linking it to
        // the menu after BuildMenu returns still works, because the campaign button reads
        // ui.mapLoader only when tapped.
        MapLoader map = BuildMap(gm.dataPlayer);
        ui.mapLoader = map;

        // GameManager is activated before the menu controller, and both are activated before the
        // PvP, dialog, test menu and offer objects built below.
        gm.gameObject.SetActive(true);
        ui.gameObject.SetActive(true);
        BuildPvp();
        BuildDialogs();
        BuildTestMenu();
        BuildSupperOffer();
        BrivaNixServer.OpenSession(0, TimeSpan.FromHours(1));

        // Each watch is a lambda read later, so it reports the values at that moment, not at build
        // time. Host clears every watch on each scene load, which is why Build adds them again
        // each time.
        Kit.Watch("level reached", () => Singleton<PlayerDataManager>.Instance.GetLevelReached());
        Kit.Watch("total stars", () => gm.profileUser.totalStar);
        Kit.Watch("diamonds", () => PlayerPrefs.GetInt("Diamond", 0));
        Kit.Watch("coins", () => gm.profileUser.GetCoin());
        Kit.Watch("close stack", () => gm.m_objectCloseStack.Count);
        // Null until the billing server has a verification. After that it shows the last one's
        // product name followed by " paid" or " unpaid".
        Kit.Watch("purchase", () => BillingServer.verifications.Count == 0 ? null : BillingServer.verifications.Last().productName + (BillingServer.verifications.Last().paid ? " paid" : " unpaid"));
    }

    /// <summary>
    /// Static, and its object is kept by DontDestroyOnLoad, so a reload of "Main Menu" finds it
    /// already set and does not build a second one.
    /// </summary>
    private static TutorialController tutorial;

    /// <summary>The tutorial state outlives a scene load: it is built once and kept.</summary>
    private static void BuildTutorial(GameManager gm)
    {
        // On a reload the kept controller is reused as it is: only the link to the freshly built
        // GameManager and the watch are renewed.
        if (tutorial == null)
        {
            GameObject go = Kit.Obj("TutorialController");
            UnityEngine.Object.DontDestroyOnLoad(go);
            tutorial = go.AddComponent<TutorialController>();
            // The view is a child of the kept object, so it survives scene loads along with it.
            GameObject view = Kit.Obj("TutorialView", go.transform, false);
            view.AddComponent<Canvas>();
            tutorial.tutorialView = Fill(view.AddComponent<TutorialView>(),
                "canvas", view.GetComponent<Canvas>(), "tranHand", Kit.Obj("Hand", view.transform).transform, "objCircle", Kit.Obj("Circle", view.transform));
        }
        // Relinked on every build, because GameManager is rebuilt on every load while the tutorial
        // controller is not.
        gm.tutorialController = tutorial;
        // Re-added on every build, since Host clears all watches when a scene loads.
        Kit.WatchShown(tutorial.tutorialView.gameObject);
    }

    /// <summary>
    /// Builds the menu root with its lobby, panels, popups and boss-mode UI, then returns the
    /// controller. Build activates the root later.
    /// </summary>
    private static UIMainMenuController BuildMenu(Camera cam, ModeBossController modeBoss)
    {
        GameObject root = Kit.Obj("UIMainMenu", null, false);
        UIMainMenuController ui = root.AddComponent<UIMainMenuController>();
        ui.mainCam = cam;
        ui.dataLobby = root.AddComponent<DataLobby>();
        ui.dataLobby.rewardStarConfig = Kit.Asset<RewardStarConfig>("reward_star.json");
        // One blank sprite per TypeBoss value, in both the enabled and disabled lists, so each
        // list is as long as the boss enum.
        ui.dataLobby.listSprModeBossEnable = Kit.Blanks("BossEnable", Enum.GetValues(typeof(TypeBoss)).Length);
        ui.dataLobby.listSprModeBossDisable = Kit.Blanks("BossDisable", Enum.GetValues(typeof(TypeBoss)).Length);
        ui.dataLobby.listBGProduct = Kit.Blanks("BGProduct", 10);

        GameObject lobby = Kit.Obj("PanelLobby", root.transform);
        Kit.WatchShown(lobby);
        Kit.Obj("MainMenu", lobby.transform).AddComponent<MainMenu>().pvpButton = Kit.Button("BtnPVPMenu", lobby.transform, "PVP");
        // The listener looks up ui.mapLoader at tap time, so setting it after this method returns
        // is enough.
        Kit.Button("BtnCampaign", lobby.transform, "Campaign").onClick.AddListener(() => ui.mapLoader.Show(true));
        GameObject top = Kit.Obj("TopMainMenu", lobby.transform);
        ui.uiTopMainMenu = Fill(top.AddComponent<UITopMainMenu>(), "iconDiamond", Kit.Obj("IconDiamond", new Vector3(2.5f, 6f, 0), top.transform).transform);
        BuildVip(lobby.transform);

        // The IAP panel is made before Fill so that the buy button can be parented under it.
        GameObject iap = Panel("PanelIAP", root.transform);
        // Fill takes alternating field names and values. Each detail lambda runs only while its
        // panel is shown. The choose-level lambda looks up the GameManager singleton each time,
        // not at build time.
        Fill(ui,
            "panelLobby", lobby,
            "panelChooseLevel", Panel("PanelChooseLevel", root.transform, () => "level " + Singleton<GameManager>.Instance.profileUser.GetCurrentLevelSelect() + ", " + Singleton<GameManager>.Instance.profileUser.GetCurrentGameModeSelect()),
            "panelShopPvP", Panel("PanelShopPvP", root.transform),
            "panelNotEnoughResources", Panel("PanelNotEnoughResources", root.transform, () => "not enough " + ui.typeNotEnough),
            "popupInfoFragShip", Panel("PopupInfoFragShip", root.transform, () => (TypeGift)ui.infoTypeOrShip + ", level " + ui.infoLevel),
            "popupInfoRewardShip", Panel("PopupInfoRewardShip", root.transform, () => (TypeAircraft)ui.infoTypeOrShip + ", level " + ui.infoLevel + ", " + (TypeMode)ui.infoMode),
            "panelIAP", iap,
            "btnBuyIAP", Kit.Button("BtnBuyIAP", iap.transform, "Buy 100 diamonds"),
            "productIdIAP", "diamond_pack_100",
            "diamondIAP", 100);

        ui.optionController = Fill(Kit.Obj("Option", root.transform).AddComponent<OptionController>(), "panelSetting", Panel("PanelSetting", root.transform));
        ui.uiEndless = Fill(Kit.Obj("Endless", root.transform).AddComponent<UIEndless>(),
            "panelPrestartEndless", Panel("PanelPrestartEndless", root.transform));

        ui.popupController = Kit.Obj("PopupController", root.transform).AddComponent<PopupController>();
        // The four currency icons are blank sprites, made fresh on each build.
        ui.popupController.iconCoin = Kit.Blank("IconCoin");
        ui.popupController.iconDiamon = Kit.Blank("IconDiamond");
        ui.popupController.iconPvPCoin = Kit.Blank("IconPvPCoin");
        ui.popupController.iconWarCoin = Kit.Blank("IconWarCoin");
        ui.popupController.popupStarsBox = BuildStarsBox(root.transform);

        // The boss tiles are built under the menu root but handed to the boss controller's
        // "listElementLevelBoss" field.
        List<ElementLevelBoss> tiles = BuildBossMap(ui, root.transform);
        Kit.Set(modeBoss, "listElementLevelBoss", tiles);
        ui.preStartModeBoss = BuildPreStartModeBoss(root.transform);
        return ui;
    }

    private static PopupStarsBox BuildStarsBox(Transform parent)
    {
        GameObject go = Kit.Obj("PopupStarsBox", parent, false);
        go.AddComponent<Canvas>();
        PopupStarsBox box = go.AddComponent<PopupStarsBox>();
        box.btnClaimOn = Kit.Button("BtnClaimStars", go.transform, "Claim");
        box.gClaimOff = Kit.Obj("ClaimOff", go.transform);
        box.btnClose = Kit.Button("BtnCloseStars", go.transform, "Close");
        box.txtQuantity = Kit.Text("TxtQuantity", go.transform);
        box.txtDiamond = Kit.Text("TxtDiamond", go.transform);
        // Reports "hidden" while the box is inactive in the hierarchy. Otherwise it shows the
        // quantity and diamond texts, then "can claim" or "not yet" depending on whether the claim
        // button is active.
        Kit.Watch("PopupStarsBox", () => !go.activeInHierarchy ? "hidden"
            : "shown, " + box.txtQuantity.text + " " + box.txtDiamond.text + (box.btnClaimOn.gameObject.activeSelf ? ", can claim" : ", not yet"));
        return box;
    }

    private static List<ElementLevelBoss> BuildBossMap(UIMainMenuController ui, Transform parent)
    {
        List<ElementLevelBoss> tiles = new List<ElementLevelBoss>();
        // The detail lambda captures the tiles list, which is still empty here. Because the panel
        // is live, the lambda reads the filled list on every call. Each tile prints as its type,
        // its played text and its flags, e.g. " locked", " locked done" or " open".
        GameObject panel = Panel("PanelMapLoaderModeBoss", parent, () => string.Join(", ", tiles.Select(t =>
            t.typeLevelBoss + " " + ((Text)Kit.Get(t, "txtNumberPlayLevelBoss")).text + Flags(t, "objLock", " locked", "objTick", " done"))), true);
        Kit.Set(ui, "panelMapLoaderModeBoss", panel);
        foreach (TypeBoss type in Enum.GetValues(typeof(TypeBoss)))
        {
            // Tile names are 1-based: enum value 0 gives "BossTile1" and "BtnBossTile1".
            int n = (int)type + 1;
            GameObject go = Kit.Obj("BossTile" + n, panel.transform);
            go.AddComponent<Canvas>();
            Image avatar = Kit.Image("Avatar", go.transform);
            // The unlock-notice button is a child of LockLevel, so hiding objLockLevel hides that
            // button too.
            GameObject lockLevel = Kit.Obj("LockLevel", go.transform);
            ElementLevelBoss tile = Fill(go.AddComponent<ElementLevelBoss>(),
                "btnSelectLevel", Kit.Button("BtnBossTile" + n, go.transform, type.ToString()),
                "btnNotiUnlock", Kit.Button("BtnBossLock" + n, lockLevel.transform, "?"),
                "objLockLevel", lockLevel,
                "imgAvatar", avatar,
                "txtNumberPlayLevelBoss", Kit.Text("TxtPlayed", go.transform),
                "objLock", Kit.Obj("Lock", go.transform),
                "objTick", Kit.Obj("Tick", go.transform),
                "animationAvatar", avatar.gameObject.AddComponent<Animation>());
            // typeLevelBoss is assigned directly rather than through Fill; the watch above reads
            // it to label each tile.
            tile.typeLevelBoss = type;
            tiles.Add(tile);
        }
        return tiles;
    }

    private static PreStartModeBoss BuildPreStartModeBoss(Transform parent)
    {
        List<ElementSelectMode> modes = new List<ElementSelectMode>();
        List<ElementBoosterModeBoss> boosters = new List<ElementBoosterModeBoss>();
        // pre and gifts are declared before the panel so its watch lambda can capture them. The
        // lambda reads the variables when it runs, so it sees the values assigned further down,
        // not these nulls.
        PreStartModeBoss pre = null;
        List<ElementGiftBossMode> gifts = null;
        // Lists each mode with its flags, then the unlock text in brackets if that object is
        // active, then the rewards, then each booster's type, count and "on" price.
        GameObject go = Panel("PreStartModeBoss", parent, () => string.Join(", ", modes.Select(m => Kit.Get(m, "type")
                + Flags(m, "objSelected", " selected", "objLock", " locked", "objCompleted", " completed")))
            + (pre.txtUnlockMode.gameObject.activeSelf ? " (" + pre.txtUnlockMode.GetComponent<Text>().text + ")" : "")
            + "; rewards " + Shared.Gifts(gifts)
            + "; boosters " + string.Join(" ", boosters.Select(b => Kit.Get(b, "typeBoosterIngame") + " " + ((Text)Kit.Get(b, "txtCount")).text + " at " + b.txtPriceOn.text)), true);
        pre = go.AddComponent<PreStartModeBoss>();
        pre.btnPlay = Kit.Button("BtnPlayBoss", go.transform, "Play");
        Text unlock = Kit.Text("TxtUnlockMode", go.transform);
        // txtUnlockMode is a UILocalize whose "text" field points to the Text on the same object.
        // The watch fetches that Text with GetComponent.
        pre.txtUnlockMode = Fill(unlock.gameObject.AddComponent<UILocalize>(), "text", unlock);
        // One mode element per TypeMode value. Each gets its own "type" field and is named after
        // it, e.g. "ModeEasy".
        foreach (TypeMode type in Enum.GetValues(typeof(TypeMode)))
        {
            GameObject m = Kit.Obj("Mode" + type, go.transform);
            modes.Add(Fill(m.AddComponent<ElementSelectMode>(),
                "btnSelect", Kit.Button("BtnMode" + type, m.transform, type.ToString()),
                "objSelected", Kit.Obj("Selected", m.transform),
                "objLock", Kit.Obj("Lock", m.transform),
                "objCompleted", Kit.Obj("Completed", m.transform),
                "txtCount", Kit.Text("TxtCount", m.transform),
                "type", type));
        }
        // One booster element per TypeBooster value. The on and off prices are set as plain fields
        // after Fill.
        foreach (TypeBooster type in Enum.GetValues(typeof(TypeBooster)))
        {
            GameObject b = Kit.Obj("Booster" + type, go.transform);
            ElementBoosterModeBoss booster = Fill(b.AddComponent<ElementBoosterModeBoss>(),
                "txtCount", Kit.Text("TxtCount", b.transform),
                "txtCountCurrent", Kit.Text("TxtCountCurrent", b.transform),
                "btnBuy", Kit.Button("BtnBuy" + type, b.transform, "Buy"),
                "objBtnDisable", Kit.Obj("BtnDisabled", b.transform),
                "typeBoosterIngame", type);
            booster.txtPriceOn = Kit.Text("TxtPriceOn", b.transform);
            booster.txtPriceOff = Kit.Text("TxtPriceOff", b.transform);
            boosters.Add(booster);
        }
        gifts = Shared.BuildGifts(go.transform);
        // The three lists go into the pre-start controller only after every element has been added
        // to them.
        Fill(pre, "listSelectMode", modes, "listBooster", boosters, "listGift", gifts);
        return pre;
    }

    /// <summary>One detail per VIP tier with three benefit lines, filled by ElementDetailVip.SetupVip.</summary>
    private static void BuildVip(Transform parent)
    {
        // The VIP panel sits under the lobby, so it is shown and hidden with it.
        GameObject panel = Kit.Obj("PanelVip", parent);
        foreach (SkyForce.TypeVip tier in Enum.GetValues(typeof(SkyForce.TypeVip)))
        {
            GameObject go = Kit.Obj("Detail" + tier, panel.transform);
            List<ElementBenefitVip> benefits = new List<ElementBenefitVip>();
            for (int i = 0; i < 3; i++)
            {
                GameObject b = Kit.Obj("Benefit" + i, go.transform);
                benefits.Add(Fill(b.AddComponent<ElementBenefitVip>(), "iconTick", Kit.Image("Tick", b.transform), "txtBenefit", Kit.Text("TxtBenefit", b.transform)));
            }
            Fill(go.AddComponent<ElementDetailVip>(), "txtQuantity", Kit.Text("TxtQuantity", go.transform), "bgIcon", Kit.Image("BgIcon", go.transform),
                "iconGift", Kit.Image("IconGift", go.transform), "txtName", Kit.Text("TxtName", go.transform), "listBenefitVip", benefits);
        }
    }

    /// <summary>
    /// Lays out the scrolling level map, zone by zone, then adds the arrow, the mode buttons and
    /// the star box, and attaches watches that speak only while the map is shown.
    /// </summary>
    private static MapLoader BuildMap(DataPlayer data)
    {
        GameObject go = Kit.Obj("MapLoader", null, false);
        go.AddComponent<Canvas>();
        MapLoader map = go.AddComponent<MapLoader>();
        map.txtStarPassZone = Kit.Text("TxtStarPassZone", go.transform);

        GameObject content = Kit.Obj("Content", go.transform);
        RectTransform recContent = content.AddComponent<RectTransform>();
        List<ElementLevel> levels = new List<ElementLevel>();
        List<ElementLevelComingSoon> gates = new List<ElementLevelComingSoon>();
        // Rounds up to cover a partial last zone. For example, 25 levels at 10 per zone gives (25
        // + 9) / 10 = 3 zones.
        int zones = (data.MaxLevelMap + data.MaxLevelZone - 1) / data.MaxLevelZone;
        for (int z = 0; z < zones; z++)
        {
            // Zones are stacked 1280 units apart on the y axis inside the content that the map
            // scrolls.
            Transform zone = Kit.Obj("Zone" + (z + 1), new Vector3(0, z * 1280, 0), content.transform).transform;
            // Zone z holds levels z*per+1 up to the smaller of (z+1)*per and the map's last level.
            // With 25 levels and 10 per zone, the third zone (z = 2) holds 21 to 25.
            for (int level = z * data.MaxLevelZone + 1; level <= Math.Min((z + 1) * data.MaxLevelZone, data.MaxLevelMap); level++)
            {
                levels.Add(BuildLevel(level, zone, data.MaxLevelZone));
            }
            // Each zone gets a gate at local y 1280, where the next zone begins. Its button is
            // labelled with the next zone's number, z + 2.
            GameObject gate = Kit.Obj("ZoneGate" + (z + 1), zone, false);
            gate.transform.localPosition = new Vector3(540, 1280, 0);
            ElementLevelComingSoon soon = gate.AddComponent<ElementLevelComingSoon>();
            soon.btnSelectLevel = Kit.Button("BtnZoneGate" + (z + 1), gate.transform, "Zone " + (z + 2));
            gates.Add(soon);
            Kit.WatchShown(gate);
        }

        // The arrow sits under the scrolling content. Its watch reports the name of its parent and
        // which of its boss, cloud or normal markers is active, checked in that order.
        GameObject arrowGo = Kit.Obj("Arrow", content.transform);
        GameObject boss = Kit.Obj("LvlBoss", arrowGo.transform), normal = Kit.Obj("LvlNormal", arrowGo.transform), cloud = Kit.Obj("LvlCloud", arrowGo.transform);
        ArrowSelectLevel arrow = Fill(arrowGo.AddComponent<ArrowSelectLevel>(), "gLvlBoss", boss, "gLvlNormal", normal, "gLvlCloud", cloud,
            "txtLvl", Kit.Text("TxtLvl", arrowGo.transform), "gtut", Kit.Obj("Tut", arrowGo.transform));

        GameObject rewardStar = Kit.Obj("RewardStar", go.transform);
        GameObject noti = Kit.Obj("NotiStarReward", rewardStar.transform);
        Button btnWar = Kit.Button("BtnWar", go.transform, "War"), btnPvp = Kit.Button("BtnPVP", go.transform, "PVP");
        Button btnEndless = Kit.Button("BtnEndless", go.transform, "Endless"), btnBoss = Kit.Button("BtnBoss", go.transform, "Boss");
        Dictionary<string, Sprite> icons = new Dictionary<string, Sprite>();
        // Each icon blank is stored on the map under a field with its own name. The "map modes"
        // watch counts a button whose sprite name ends in "Disable" as grey.
        foreach (string icon in new[] { "iconWarEnable", "iconWarDisable", "iconPVPEnable", "iconPVPDisable", "iconEnLessEnable", "iconEnLessDisable", "iconBossEnable", "iconBossDisable" })
        {
            icons[icon] = Kit.Blank(icon);
            Kit.Set(map, icon, icons[icon]);
        }
        Fill(map,
            "elementComingSoon", gates, "listElementLevel", levels,
            "btnBackMenu", Kit.Button("BtnBack", go.transform, "Back"),
            "gArrow", arrowGo.transform, "arrow", arrow, "recContent", recContent,
            "btnSetting", Kit.Button("BtnSetting", go.transform, "Settings"),
            "WarButton", btnWar, "warTxt", Label(btnWar), "PVPButton", btnPvp, "PVPTxt", Label(btnPvp),
            "btnModeEndless", btnEndless, "EnlessTxt", Label(btnEndless), "btnModeBoss", btnBoss, "BossTxt", Label(btnBoss),
            "pvpShopButton", Kit.Button("BtnShopPvP", go.transform, "PvP Shop"),
            "btnRewardStar", Kit.Button("BtnRewardStar", rewardStar.transform, "Stars box"),
            "gRewardStar", rewardStar,
            "txtProgressRewardStar", Kit.Text("TxtProgressRewardStar", rewardStar.transform),
            "gNotiStarReward", noti, "gNotiAnimStarReward", noti.AddComponent<Animation>(),
            "txtDiamondReward", Kit.Text("TxtDiamondReward", rewardStar.transform),
            "objBoxDeviceLeft", Kit.Prefab("BoxDeviceLeft"), "objBoxDeviceRight", Kit.Prefab("BoxDeviceRight"),
            "infoBoxFragShip", Marker<InfoBoxFragShip>("InfoBoxFragShip", "BtnInfoFrag", "btnOpenInfo", "imgIcon"),
            "infoBoxRewardShip", Marker<InfoBoxRewardShip>("InfoBoxRewardShip", "BtnInfoShip", "btnInfo", "iconShip"));

        Kit.WatchShown(go);
        // Each map watch returns null while map.isShow is false. A level counts as unlocked when
        // its select button is active. Stars are listed only for levels whose star parent is
        // active, or "none" if there are none.
        Kit.Watch("map levels", () => !map.isShow ? null : levels.Count(e => e.btnSelectLevel.gameObject.activeSelf) + " of " + levels.Count + " unlocked, stars "
            + string.Join(" ", levels.Where(e => ((GameObject)Kit.Get(e, "objParentStar")).activeSelf).Select(e => ((Text)Kit.Get(e, "txtLevel")).text + ":" + ((Text)Kit.Get(e, "txtStar")).text).DefaultIfEmpty("none")));
        Kit.Watch("map arrow", () => !map.isShow ? null : "level " + ((Text)Kit.Get(arrow, "txtLvl")).text + (boss.activeSelf ? " boss" : cloud.activeSelf ? " cloud" : " normal")
            + " at " + arrow.transform.parent.name + ", scroll " + (recContent.anchoredPosition.y + 0f));
        // Box devices are found by a direct child whose name starts with "BoxDevice". Frag and
        // ship markers are found by their components anywhere below the level.
        Kit.Watch("map markers", () => !map.isShow ? null : "box device " + MarkerLevels(levels, e => e.transform.Cast<Transform>().Any(c => c.name.StartsWith("BoxDevice")))
            + "; frag " + MarkerLevels(levels, e => e.GetComponentInChildren<InfoBoxFragShip>() != null)
            + "; ship " + MarkerLevels(levels, e => e.GetComponentInChildren<InfoBoxRewardShip>() != null));
        Kit.Watch("map star pass", () => !map.isShow ? null : map.txtStarPassZone.text);
        Kit.Watch("map star box", () => !map.isShow ? null : ((Text)Kit.Get(map, "txtProgressRewardStar")).text + " for " + ((Text)Kit.Get(map, "txtDiamondReward")).text + (noti.activeSelf ? ", ready" : ""));
        // Lists only the mode and settings buttons that are active, each with its label text and
        // "grey" or "on".
        Kit.Watch("map modes", () => !map.isShow ? null : string.Join(", ", new[] { btnPvp, btnEndless, btnBoss, btnWar, (Button)Kit.Get(map, "btnSetting") }
            .Where(b => b.gameObject.activeSelf).Select(b => Label(b).text + (b.GetComponent<Image>().sprite.name.EndsWith("Disable") ? " grey" : " on"))));
        return map;
    }

    private static ElementLevel BuildLevel(int level, Transform zone, int perZone)
    {
        // i is the level's index within its zone. Level 13 at 10 per zone gives i = 2, so it sits
        // at x 300 (even index) and y 256. Odd indices sit at x 780, so levels zigzag up the zone.
        int i = (level - 1) % perZone;
        GameObject go = Kit.Obj("Level" + level, zone);
        go.transform.localPosition = new Vector3(i % 2 == 0 ? 300 : 780, 128 * i, 0);
        ElementLevel element = go.AddComponent<ElementLevel>();
        element.btnSelectLevel = Kit.Button("BtnLevel" + level, go.transform, level.ToString());
        GameObject stars = Kit.Obj("Stars", go.transform);
        return Fill(element, "objLockLevel", Kit.Obj("Lock", go.transform), "objParentStar", stars,
            "txtStar", Kit.Text("TxtStar", stars.transform), "txtLevel", Kit.Text("TxtLevel", go.transform));
    }

    /// <summary>A map marker prefab: its button opens the info popup, its image shows the gift or ship.</summary>
    private static T Marker<T>(string name, string button, string buttonField, string imageField) where T : MonoBehaviour
    {
        GameObject go = Kit.Prefab(name);
        return Fill(go.AddComponent<T>(), buttonField, Kit.Button(button, go.transform, "i"), imageField, Kit.Image("Icon", go.transform));
    }

    private static string MarkerLevels(List<ElementLevel> levels, Func<ElementLevel, bool> has)
    {
        // The level texts of matching levels, joined by commas, or "none" if no level matches.
        return string.Join(",", levels.Where(has).Select(e => ((Text)Kit.Get(e, "txtLevel")).text).DefaultIfEmpty("none"));
    }

    private static void BuildPvp()
    {
        GameObject go = Kit.Obj("PVPControler", null, false);
        // The lobby panel is set before the object is activated on the next line, so the component
        // wakes with its field already filled.
        Kit.Set(go.AddComponent<PVPControler>(), "panelLobby", Panel("PanelPvpLobby", go.transform));
        go.SetActive(true);
    }

    /// <summary>The attention dialog, the waiting overlay, the message popup and the War lobby.</summary>
    private static void BuildDialogs()
    {
        // Each dialog is created inactive, filled, then passed to Show, which activates it and
        // calls its Show(false).
        DialogAttentionController dialog = Canvas<DialogAttentionController>("DialogAttentionController");
        dialog.txtTitle = Kit.Text("TxtTitle", dialog.transform);
        dialog.txtContent = Kit.Text("TxtContent", dialog.transform);
        dialog.btnClose = Kit.Button("BtnCloseDialog", dialog.transform, "OK");
        // The dialog's button image is the close button's own Image.
        dialog.imgButton = dialog.btnClose.GetComponent<Image>();
        Show(dialog);
        Kit.Watch("dialog", () => !dialog.gameObject.activeInHierarchy ? "hidden" : "\"" + dialog.txtTitle.text + ": " + dialog.txtContent.text + "\"");

        WaitingCanvas waiting = Canvas<WaitingCanvas>("WaitingCanvas");
        waiting.txtMessage = Kit.Text("TxtMessage", waiting.transform);
        Show(waiting);
        Kit.WatchShown(waiting.gameObject);

        Popup popup = Canvas<Popup>("Popup");
        popup.txtTitle = Kit.Text("TxtTitle", popup.transform);
        popup.txtMessage = Kit.Text("TxtMessage", popup.transform);
        popup.btnClose = Kit.Button("BtnClosePopup", popup.transform, "OK");
        Show(popup);
        Kit.Watch("popup", () => !popup.gameObject.activeInHierarchy ? "hidden" : "\"" + popup.txtTitle.text + ": " + popup.txtMessage.text + "\"");

        War_Lobby war = Canvas<War_Lobby>("War_Lobby");
        Show(war);
        // Shows the session id and zone once the War lobby has session info, otherwise just
        // "shown".
        Kit.Watch("War_Lobby", () => !war.gameObject.activeInHierarchy ? "hidden"
            : war.sessionInfo == null ? "shown" : "shown, session " + war.sessionInfo.sessionId + " zone " + war.sessionInfo.zone);
    }

    /// <summary>
    /// The developer menu (kept across scenes). Its one command, made once, raises the level
    /// reached to 11 with three Easy stars on levels 1-10 (through the game's own setters) and reloads the menu, so the unlocked
    /// modes can be tried from the command line.
    /// </summary>
    private static void BuildTestMenu()
    {
        // A new test menu is built on each load. The check below decides whether this one is the
        // menu actually in use.
        TestMenu menu = Canvas<TestMenu>("TestMenu");
        GameObject item = Kit.Prefab("MenuItem");
        item.AddComponent<RectTransform>();
        item.AddComponent<Text>();
        item.AddComponent<Button>();
        menu.menuItemPrefab = item;
        menu.menuContainer = Kit.Obj("Container", menu.transform);
        menu.gameObject.SetActive(true);
        // If the UICanvas singleton is an earlier, kept menu, this build stops here. That keeps
        // the command from being added a second time.
        if (SingletonUICanvas<TestMenu>.Instance != menu)
        {
            return;
        }
        menu.AddCommand("Unlock levels 1-10", () =>
        {
            Singleton<PlayerDataManager>.Instance.SaveLevelReached(11);
            for (int level = 1; level <= 10; level++)
            {
                Singleton<PlayerDataManager>.Instance.SaveStarMode(level, TypeMode.Easy, 3);
            }
            UnityEngine.SceneManagement.SceneManager.LoadScene("Main Menu");
        });
        // The container's last child, taken to be the entry just added, is renamed so that "tap
        // BtnTestUnlock" can reach it.
        menu.menuContainer.transform.GetChild(menu.menuContainer.transform.childCount - 1).gameObject.name = "BtnTestUnlock";
    }

    private static void BuildSupperOffer()
    {
        // The offer is built inactive, filled, then activated on the line below, so its component
        // wakes with its buttons and toggle set.
        GameObject go = Kit.Obj("SupperOfferDiamond", null, false);
        go.AddComponent<Canvas>();
        GameObject toggle = Kit.Obj("TgDontShow", go.transform);
        toggle.AddComponent<RectTransform>();
        Fill(go.AddComponent<SupperOfferDiamond>(), "tgDontShow", toggle.AddComponent<Toggle>(),
            "btnClose", Kit.Button("BtnOfferClose", go.transform, "Close"), "btnGo", Kit.Button("BtnOfferGo", go.transform, "Go"));
        go.SetActive(true);
        // Also checks for a destroyed object, so the watch keeps working if the offer removes
        // itself.
        Kit.Watch("SupperOfferDiamond", () => go == null || !go.activeInHierarchy ? "hidden" : "shown");
    }

    /// <summary>
    /// A panel built hidden, with a close button (the inspector's SetActive(false) wiring) and a
    /// watch printing detail as it was on opening, or as it changes when live.
    /// </summary>
    private static GameObject Panel(string name, Transform parent, Func<string> detail = null, bool live = false)
    {
        GameObject go = Kit.Obj(name, parent, false);
        go.AddComponent<RectTransform>();
        // The close button only deactivates the panel; what opens it is left to the components
        // that hold the panel.
        Kit.Button("BtnClose" + name, go.transform, "Close").onClick.AddListener(() => go.SetActive(false));
        // Caches the detail text taken when the panel opened, shared by every call of this watch.
        string opened = null;
        Kit.Watch(name, () =>
        {
            // While the panel is hidden, the cache is cleared so that the next opening takes the
            // detail again. A destroyed panel yields null instead of "hidden".
            if (go == null || !go.activeInHierarchy)
            {
                opened = null;
                return go == null ? null : "hidden";
            }
            // If a panel is not live, the first call after opening stores "shown, " plus the
            // detail, and later calls return that same string. A live panel takes the detail again
            // on every call.
            opened = detail == null ? "shown" : opened == null || live ? "shown, " + detail() : opened;
            return opened;
        });
        return go;
    }

    /// <summary>The labels of the flag objects that are active (field name, label pairs), or " open".</summary>
    private static string Flags(object target, params string[] fieldLabels)
    {
        string flags = "";
        for (int i = 0; i < fieldLabels.Length; i += 2)
        {
            // Fields and labels come in pairs. With objLock active and objTick inactive,
            // ("objLock", " locked", "objTick", " done") gives " locked".
            flags += ((GameObject)Kit.Get(target, fieldLabels[i])).activeSelf ? fieldLabels[i + 1] : "";
        }
        return flags == "" ? " open" : flags;
    }

    /// <summary>A UICanvas object built inactive with its own Canvas; the caller fills it, then Show wakes and hides it.</summary>
    private static T Canvas<T>(string name) where T : UICanvas
    {
        GameObject go = Kit.Obj(name, null, false);
        go.AddComponent<Canvas>();
        return go.AddComponent<T>();
    }

    private static void Show(UICanvas canvas)
    {
        canvas.gameObject.SetActive(true);
        canvas.Show(false);
    }

    private static Text Label(Button button)
    {
        // Expects the button's first child to carry its label Text.
        return button.transform.GetChild(0).GetComponent<Text>();
    }

    private static T Fill<T>(T target, params object[] fieldValues)
    {
        // Sets each name/value pair in turn and returns the target, so calls can be nested inside
        // other Fill calls and assignments.
        for (int i = 0; i < fieldValues.Length; i += 2)
        {
            Kit.Set(target, (string)fieldValues[i], fieldValues[i + 1]);
        }
        return target;
    }
}
