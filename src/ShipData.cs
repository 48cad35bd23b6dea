using System;
using UnityEngine;

namespace SkyForce
{
    /// <summary>
    /// Scene references of a ship. Items and homing rockets head for transformShip.
    /// </summary>
    [Serializable]
    public class ShipData
    {
        public Transform transformShip;
    }
}
