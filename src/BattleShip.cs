using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Enemy with destructible guns (PartEnemy). Each gun holds a share of the hull's hp and takes a
/// share away when it dies; the hull's own collider is on only once every gun is gone.
/// </summary>
public class BattleShip : EnemyController
{
    public List<PartEnemy> listGuns;
    /// <summary>The guns still alive.</summary>
    public List<PartEnemy> tmpListGuns;
    public int countGuns;

    private float timeDamagePerSecond;

    /// <summary>
    /// The guns share the hull's enemy data (shot timer, bullet speed, atk) and get their hp
    /// share from the hull's hp.
    /// </summary>
    public override void InitInfor(InfoWave infoWave)
    {
        base.InitInfor(infoWave);
        tmpListGuns = new List<PartEnemy>(listGuns);
        countGuns = listGuns.Count;
        for (int i = 0; i < listGuns.Count; i++)
        {
            PartEnemy gun = listGuns[i];
            gun.typeEnemy = typeEnemy;
            gun.InitInfor(infoWave);
            gun.InitPartEnemy(this);
        }
        timeDamagePerSecond = 0;
        ActiveCollider(countGuns <= 0);
    }

    public override void UpdateEnemy(Vector3 dir)
    {
        base.UpdateEnemy(dir);
        DamagePerSecond();
    }

    public override void UpdateListGun(PartEnemy gun)
    {
        if (!tmpListGuns.Remove(gun))
        {
            return;
        }
        countGuns--;
        base.UpdateListGun(gun);
        DropItem();
        if (countGuns <= 0 && !isDie)
        {
            ActiveCollider(true);
        }
    }

    /// <summary>Drops the ship's items at the hull, when it carries any.</summary>
    public void DropItem()
    {
        if (isDropItem && listItemDrop != null)
        {
            Singleton<GameController>.Instance.itemController.SpawnItem(listItemDrop, transform.position);
        }
    }

    public void ActiveCollider(bool active)
    {
        if (col != null)
        {
            col.enabled = active;
        }
    }

    /// <summary>
    /// Once a second, frees the damage-per-second slots of the hull and of every gun, so each
    /// source can hurt them again.
    /// </summary>
    public void DamagePerSecond()
    {
        timeDamagePerSecond += Time.deltaTime;
        if (timeDamagePerSecond < 1f)
        {
            return;
        }
        timeDamagePerSecond = 0;
        FreeSlots(this);
        for (int i = 0; i < listGuns.Count; i++)
        {
            FreeSlots(listGuns[i]);
        }
    }

    private static void FreeSlots(EnemyController enemy)
    {
        if (enemy.listOjbDPS == null)
        {
            return;
        }
        for (int i = 0; i < enemy.listOjbDPS.Length; i++)
        {
            enemy.listOjbDPS[i] = null;
            enemy.isDamagePerSecond[i] = false;
        }
    }
}
