using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One pattern: every shot in listShot fires together.
/// </summary>
public class BulletController : BaseBulletController
{
    [SerializeField]
    private List<UbhBaseShot> listShot = new List<UbhBaseShot>();

    public override void Shoot()
    {
        for (int i = 0; i < listShot.Count; i++)
        {
            Fire(listShot[i]);
        }
    }
}
