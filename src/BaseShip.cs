using UnityEngine;

/// <summary>
/// What every player ship shares: the damage its bullets carry. ShipBullet copies Damage at the
/// moment it is fired.
/// </summary>
public class BaseShip : MonoBehaviour
{
    public float Damage = 10f;
}
