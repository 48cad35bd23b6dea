// The objects both scenes hold: the camera, the screen edges and the GameManager with its data
// assets from data/ (art is blank placeholder sprites).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Shared
{
    /// <summary>Half the height and width of the orthographic view (size 6.4 at 1080x1920).</summary>
    public const float HalfHeight = 6.4f, HalfWidth = 3.6f;

    public static Camera BuildCamera()
    {
        GameObject go = Kit.Obj("Main Camera", new Vector3(0, 0, -10));
        go.tag = "MainCamera";
        return go.AddComponent<Camera>();
    }

    /// <summary>
    /// Builds the GameManager inactive with its assets and edges filled; the scene builder adds its
    /// own parts (tutorial, boss mode) and then activates it.
    /// </summary>
    public static GameManager BuildGameManager()
    {
        // The persistent service hub sits in every scene; a second copy removes itself on Awake.
        Kit.Obj("SpaceXServices").AddComponent<SpaceXServices>();
        GameObject go = Kit.Obj("GameManager", null, false);
        GameManager gm = go.AddComponent<GameManager>();
        gm.tranSideLeft = Kit.Obj("SideLeft", new Vector3(-HalfWidth, 0, 0), go.transform).transform;
        gm.tranSideRight = Kit.Obj("SideRight", new Vector3(HalfWidth, 0, 0), go.transform).transform;
        gm.tranSideTop = Kit.Obj("SideTop", new Vector3(0, HalfHeight, 0), go.transform).transform;
        gm.tranSideBottom = Kit.Obj("SideBottom", new Vector3(0, -HalfHeight, 0), go.transform).transform;
        gm.dataPlayer = Kit.Json<DataPlayer>("player_data.json");
        gm.listDataEnemys = Kit.Asset<ListDataEnemy>("enemy_data.json");
        gm.txtCollection = Kit.Asset<TextCollection>("text_collection.json");
        gm.txtCollection.dictButtomPopup = new Dictionary<TypeButtonPopup, Sprite> { { TypeButtonPopup.Blue, Kit.Blank("ButtonBlue") } };
        gm.dataVip = Kit.Asset<DataVip>("vip.json");
        gm.dataVip.listSpriteTick = Kit.Blanks("Tick", 2);
        foreach (GiftVip gift in gm.dataVip.dictGiftVip.Values)
        {
            gift.icon = Kit.Blank("Gift" + gift.type);
        }
        gm.dataUI = Kit.Asset<DataUIConfig>("data_ui.json");
        gm.dataUI.spriteSkinShip = Kit.Blanks("Skin", 6).ToArray();
        gm.dataUI.spriteShipEnable = Kit.Blanks("ShipEnable", 6).ToArray();
        gm.dataUI.spriteShipDisable = Kit.Blanks("ShipDisable", 6).ToArray();
        gm.rewardBossMode = Kit.Asset<RewardBossMode>("reward_boss_mode.json");
        gm.rewardCompletelevel = Kit.Asset<RewardCompleteLevel>("reward_complete_level.json");
        gm.objectPooler = go.AddComponent<ObjectPooler>();
        gm.objectPooler.listSpriteGift = Kit.Blanks("Gift", System.Enum.GetValues(typeof(TypeGift)).Length);
        return gm;
    }

    /// <summary>The boss-mode reward entries: the pre-start panel's and the GamePlay end screen's.</summary>
    public static List<ElementGiftBossMode> BuildGifts(Transform parent)
    {
        List<ElementGiftBossMode> gifts = new List<ElementGiftBossMode>();
        foreach (TypeGift type in new[] { TypeGift.Coin, TypeGift.MaterialGear, TypeGift.Nut, TypeGift.Gas, TypeGift.PvPCoin, TypeGift.DarkBat })
        {
            GameObject g = Kit.Obj("Gift" + type, parent);
            ElementGiftBossMode gift = g.AddComponent<ElementGiftBossMode>();
            Kit.Set(gift, "txtCount", Kit.Text("TxtCount", g.transform));
            Kit.Set(gift, "icon", Kit.Image("Icon", g.transform));
            Kit.Set(gift, "type", type);
            gifts.Add(gift);
        }
        return gifts;
    }

    /// <summary>The shown entries, as "Coin x150 Nut x2".</summary>
    public static string Gifts(List<ElementGiftBossMode> gifts)
    {
        return string.Join(" ", gifts.Where(g => g.gameObject.activeSelf).Select(g => Kit.Get(g, "type") + " " + ((Text)Kit.Get(g, "txtCount")).text));
    }
}
