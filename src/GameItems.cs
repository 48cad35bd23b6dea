/*
 * Pickup subclasses that each run BaseItem.ActiveItem first, for the text, pool return, PvP record
 * and score, then apply their own effect. Coins add one and play a sound, the pumpkin adds one to
 * its UI counter, and the health, level-plus, magnet, shield and pow items hand the ship to the
 * matching item controller method.
 */
using SkyForce;
using Sirenix.OdinInspector;
using UnityEngine;
using RoomRequest;

public class CoinItem : BaseItem
{
    public override void ActiveItem(ShipController ship)
    {
        base.ActiveItem(ship);
        Singleton<GameController>.Instance.data.coin++;
        Singleton<SoundManager>.Instance.PlayFxSound("get-coin");
    }
}

public class HealthItem : BaseItem
{
    /// <summary>
    /// Worked out on this instance's first pickup as 30% of the ship's max HP, then kept; for
    /// example, maxHp 200 gives 60 on every later pickup, even if maxHp changes.
    /// </summary>
    float bonusHp;

    public override void ActiveItem(ShipController ship)
    {
        base.ActiveItem(ship);
        if (bonusHp == 0)
        {
            bonusHp = 0.3f * ship.maxHp;
        }
       
        Singleton<GameController>.Instance.itemController.ActiveHealthItem(ship, bonusHp);
    }
}

public class LevelPlusItem : BaseItem
{
    public override void ActiveItem(ShipController ship)
    {
        base.ActiveItem(ship);
        Singleton<GameController>.Instance.itemController.ActiveLevelPlusItem(ship);
    }
}

public class MagnetItem : BaseItem
{
    public override void ActiveItem(ShipController ship)
    {
        base.ActiveItem(ship);
        Singleton<GameController>.Instance.itemController.ActiveMagnetItem(ship);
    }
}

public class ShieldItem : BaseItem
{
 
    public override void ActiveItem(ShipController ship)
    {
        base.ActiveItem(ship);
        Singleton<GameController>.Instance.itemController.ActiveShieldItem(ship);
    }
}

public class PowItem : BaseItem
{
    public override void ActiveItem(ShipController ship)
    {
        base.ActiveItem(ship);
        Singleton<GameController>.Instance.itemController.ActivePowItem(ship);
    }
}

public class PumpkinItem : BaseItem
{
    public override void ActiveItem(ShipController ship)
    {
        base.ActiveItem(ship);
        // Adds one to the pumpkin counter shown in the top panel.
        Singleton<GameController>.Instance.uiController.topUIPanel.UpdateUiPumpkin(1);
    }
}
