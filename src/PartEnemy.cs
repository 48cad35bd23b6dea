/*
 * A boss gun or part. It takes its hp as a share of its parent's, turns toward the player and
 * fires through its bullet controller when the parent calls UpdateEnemy. On death it reports to
 * the parent through UpdateListGun, and the parent loses a share of its hp.
 */
using SkyForce;
using System;
using UnityEngine;

public class PartEnemy : EnemyController
{
    public TypeWaveBullet waveBulletType;
    public BaseBulletController bulletController;
    public Transform transformEnemy;

    /// <summary>
    /// ratioHpGun scales the parent's hp into this part's hp; ratioSubHp scales the parent's hpMax
    /// into what the parent loses when this part dies.
    /// </summary>
    public float ratioHpGun;
    public float ratioSubHp;

    protected EnemyController battleShipEnemy;
    protected float tmpTimeShot;
    protected bool isRotation;

    private float xTarget;
    private float yTarget;
    private float angle;

    [SerializeField] private GameObject imgBreak;
    [SerializeField] protected Collider2D box;

    [SerializeField]
    protected Animator animatorGun;

    public float timeShotFixed;

    public bool isUseTimeShotParent = true;

    public bool isDisableWhenDie = false;

    public override void InitInfor(InfoWave infoWave)
    {
        base.InitInfor(infoWave);
    }

    /// <summary>
    /// Must run before the part is hit, because it sets the parent that HP and GetSubHp use. For
    /// example, parent hp 1000 and ratioHpGun 0.2 give 200 hp; if ratioSubHp is left at 0 it
    /// becomes 0.2, so this part's death costs the parent 0.2 times its hpMax.
    /// </summary>
    public virtual void InitPartEnemy(EnemyController enemy)
    {
        gameObject.SetActive(true);

        SetBreakBattle(false);
        battleShipEnemy = enemy;
        hp = enemy.hp * ratioHpGun;

        if (ratioSubHp == 0)
        {
            ratioSubHp = ratioHpGun;
        }
        hpMax = hp;
        // With isUseTimeShotParent false, timeShotFixed replaces the inherited interval.
        // tmpTimeShot starts full, so the first Shoot call can already fire.
        if (!isUseTimeShotParent)
        {
            timeShoot = timeShotFixed;
        }
        tmpTimeShot = timeShoot;
        isRotation = true;
        if (bulletController != null)
        {
            bulletController.InitBullet(this, false);
        }
    }

    public float GetSubHp()
    {
        return battleShipEnemy.hpMax * ratioSubHp;
    }

    public override void FXExploision()
    {
        GameController.Instance.poolController.SpawnFXExloision(transform.position, TypeEffectExploision.EffectE_xploision_Enemy_Water2);
    }

    public override void HP(float atk, bool _isDamagePerSecond = false, System.Object obj = null)
    {
        if (hp <= 0)
        {
            return;
        }

        // A damage-over-time source is applied only on its first hit: an object already in
        // listOjbDPS returns without damage. A new source takes the first free slot, and if no
        // slot is free it still deals damage but is not recorded.
        if (_isDamagePerSecond)
        {
            if (obj == null)
            {
                Debug.LogError("Bug DPS roi");
                return;
            }

            for (int j = 0; j < listOjbDPS.Length; j++)
            {
                if (obj.Equals(listOjbDPS[j]))
                {
                    return;
                }
            }

            for (int i = 0; i < listOjbDPS.Length; i++)
            {
                if (!isDamagePerSecond[i])
                {
                    listOjbDPS[i] = obj;
                    isDamagePerSecond[i] = true;
                    break;
                }
            }
        }
        hp -= atk;
        if (!g_Hp.activeSelf)
        {
            g_Hp.SetActive(true);
        }

        // On death, Die marks the part dead before the parent's UpdateListGun runs, and the object
        // is deactivated last.
        if (hp <= 0)
        {
            FXExploision();
            Die();
            isDie = true;
            SetBreakBattle(true);
            battleShipEnemy.UpdateListGun(this);
            scaleHp.x = 0;
            PlaySoundDestroy();
            if (g_Hp.activeSelf)
            {
                g_Hp.SetActive(false);
            }
            gameObject.SetActive(false);
        }
        else
        {
            // Bar width is hp over hpMax, held at 0.1 or more while alive so it stays visible; for
            // example 5 of 100 shows 0.1.
            scaleHp.x = hp / hpMax;
            if (scaleHp.x < 0.1f && scaleHp.x > 0)
            {
                scaleHp.x = 0.1f;
            }
        }

        progressHp.localScale = scaleHp;
    }

    /// <summary>
    /// Acts only when isCheckEnemyShoot allows it and the object is active; the dir argument is
    /// unused.
    /// </summary>
    public override void UpdateEnemy(Vector3 dir)
    {
        if (isCheckEnemyShoot())
        {
            if (gameObject.activeInHierarchy)
            {
                RotationToShip();
                Shoot();
            }
        }
    }

    protected override void Die()
    {
        isDie = true;
    }

    protected override void Move(Vector3 dir)
    {
    }

    /// <summary>
    /// The timer grows by one frame's delta on each call rather than by elapsed time. Once it
    /// passes timeShoot it resets and fires with chance shootPercent out of 100, since
    /// Random.Range(0, 100) yields 0 to 99.
    /// </summary>
    protected override void Shoot()
    {
        tmpTimeShot += Time.deltaTime;
        if (tmpTimeShot > timeShoot)
        {
            tmpTimeShot = 0;
            if (UnityEngine.Random.Range(0, 100) < shootPercent)
            {
                if (animatorGun != null)
                {
                    animatorGun.SetTrigger(Helper.gun);
                }
                bulletController.Shoot();
            }
        }
    }

    public virtual void RotationToShip()
    {
        if (isRotation)
        {
            // Atan2 gives the angle to the player from the x axis, and adding 90 turns it, so a
            // player straight below (−90) gives 0. Slerp at five times deltaTime eases the turret
            // toward that angle.
            xTarget = GameController.Instance.shipController.transform.position.x - transform.position.x;
            yTarget = GameController.Instance.shipController.transform.position.y - transform.position.y;
            angle = Mathf.Atan2(yTarget, xTarget) * Mathf.Rad2Deg + 90;
            Quaternion rotationTurret = Quaternion.AngleAxis(angle, Vector3.forward);
            transformEnemy.rotation = Quaternion.Slerp(transformEnemy.rotation, rotationTurret, Time.deltaTime * 5f);
        }
    }

    protected void SetBreakBattle(bool isBreak)
    {
        if (imgBreak != null)
        {
            imgBreak.SetActive(isBreak);
        }
    }

    /// <summary>
    /// Toggles both the box and the inherited col, each only when it is present.
    /// </summary>
    public void ActiveBoxCollider(bool isActive)
    {
        if (box != null)
        {
            box.enabled = isActive;
        }
        if (col != null)
        {
            col.enabled = isActive;
        }
    }
}
