/*
 * Binds a player bullet to its firing BaseShip, marking it non-enemy and taking the ship's Damage
 * as its attack.
 */
using UnityEngine;

public class ShipBullet : UbhBullet
{
    public BaseShip shipController { get; set; }

    public override void Init(Object character)
    {
        base.Init(character);
        isEnemyBullet = false;
        shipController = (BaseShip)character;
        atk = shipController.Damage;
    }
}
