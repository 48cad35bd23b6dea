// The objects both scenes hold: the camera, the screen edges and the GameManager with its data
// assets from data/ (art is blank placeholder sprites).
using System.Collections.Generic;
using UnityEngine;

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
}
