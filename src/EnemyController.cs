using System.Collections.Generic;
using SkyForce;
using UnityEngine;

/// <summary>
/// Base of every enemy: stats from its EnemyData, moving and shooting on the game loop, damage,
/// hp bar, and the rewards of a kill.
/// </summary>
public class EnemyController : MonoBehaviour, IHealth
{
    public TypeEnemy typeEnemy;
    public EnemyData enemyData;

    public float hp;
    public float hpMax;
    public float atk;
    public float moveSpeed;
    public float bulletSpeed;
    public float timeShoot;
    public int shootPercent;
    public int score;
    public int coin;

    public bool isDie;
    public bool isDropItem;
    public List<ItemDrop> listItemDrop;
    /// <summary>The wave that spawned the enemy.</summary>
    public InfoWave infoWave;

    public Transform rotationEnemy;
    public SplineAnimator splineAnimator;

    public GameObject g_Hp;
    public Transform progressHp;
    public Vector3 scaleHp = Vector3.one;

    /// <summary>
    /// Damage-per-second sources that have hit in the current second, one per slot. A
    /// registered source does no more damage until the slots are freed, once a second.
    /// </summary>
    public object[] listOjbDPS;
    public bool[] isDamagePerSecond;

    public Collider2D col;

    /// <summary>Fires the enemy's pattern on its shot timer; optional.</summary>
    [SerializeField]
    protected BaseBulletController baseBulletController;

    private const int numSlotDPS = 5;
    private float timeDPS;
    private float tmpTimeShoot;
    private bool isShowOnScreen;

    /// <summary>
    /// Base stats from GameManager.listDataEnemys by typeEnemy (before any wave or mode scaling,
    /// which subclasses add), the wave's shoot chance and damage bonus, and a fresh life.
    /// </summary>
    public virtual void InitInfor(InfoWave infoWave)
    {
        List<EnemyData> listData = Singleton<GameManager>.Instance.listDataEnemys.enemyData;
        int index = (int)typeEnemy;
        if (index >= 0 && index < listData.Count)
        {
            enemyData = listData[index];
            hp = enemyData.hp;
            atk = enemyData.atk;
            moveSpeed = enemyData.moveSpeed;
            bulletSpeed = enemyData.bulletSpeed;
            timeShoot = enemyData.timeShoot;
            score = enemyData.score;
            coin = enemyData.coin;
        }
        this.infoWave = infoWave;
        if (infoWave != null)
        {
            shootPercent = infoWave.shootPercent;
            atk += atk * infoWave.pathDamageBonus;
        }
        hpMax = hp;

        isDie = false;
        isDropItem = false;
        listItemDrop = null;
        listOjbDPS = new object[numSlotDPS];
        isDamagePerSecond = new bool[numSlotDPS];
        timeDPS = 0;
        tmpTimeShoot = 0;
        isShowOnScreen = false;

        if (progressHp != null)
        {
            scaleHp = progressHp.localScale;
            scaleHp.x = 1;
            progressHp.localScale = scaleHp;
        }
        if (g_Hp != null)
        {
            g_Hp.SetActive(false);
        }
        if (baseBulletController != null)
        {
            baseBulletController.InitBullet(this);
        }
    }

    public virtual void UpdateEnemy(Vector3 dir)
    {
        if (isDie)
        {
            return;
        }
        Move(dir);
        Shoot();
        FreeDPS();
    }

    /// <summary>
    /// The base does not move the enemy (subclasses do). It takes an enemy out of the game, not
    /// as a kill, once it has been on screen and has then gone more than a unit past an edge.
    /// </summary>
    protected virtual void Move(Vector3 dir)
    {
        if (isCheckEnemyShoot())
        {
            isShowOnScreen = true;
        }
        else if (isShowOnScreen && !IsInsideScreen(1f))
        {
            isShowOnScreen = false;
            Singleton<GameController>.Instance.RemoveEnemy(this, true);
        }
    }

    /// <summary>
    /// Every timeShoot seconds on screen, fires with a shootPercent chance out of 100.
    /// </summary>
    protected virtual void Shoot()
    {
        if (baseBulletController == null || !isCheckEnemyShoot())
        {
            return;
        }
        tmpTimeShoot += Time.deltaTime;
        if (tmpTimeShoot > timeShoot)
        {
            tmpTimeShoot = 0;
            if (UnityEngine.Random.Range(0, 100) < shootPercent)
            {
                baseBulletController.Shoot();
            }
        }
    }

    public virtual void HP(float atk, bool _isDamagePerSecond = false, object obj = null)
    {
        // hp <= 0 also stops a dying enemy from being hit again while its death runs.
        if (isDie || hp <= 0)
        {
            return;
        }
        if (_isDamagePerSecond && !RegisterDPS(obj))
        {
            return;
        }
        hp -= atk;
        ShowHp();
        if (hp <= 0)
        {
            FXExploision();
            Die();
        }
    }

    /// <summary>
    /// The kill: score on the HUD, coins to the level, the dropped items, and out of the game.
    /// The explosion is shown by whoever kills it (HP), before this runs.
    /// </summary>
    protected virtual void Die()
    {
        if (isDie)
        {
            return;
        }
        isDie = true;
        PlaySoundDestroy();
        GameController game = Singleton<GameController>.Instance;
        game.data.numEnemyDie++;
        game.uiController.topUIPanel.ShowScore(score);
        game.AddCoin(coin);
        if (isDropItem && listItemDrop != null)
        {
            game.itemController.SpawnItem(listItemDrop, transform.position);
        }
        game.RemoveEnemy(this, true);
    }

    public virtual void FXExploision()
    {
        Singleton<GameController>.Instance.poolController.SpawnFXExloision(transform.position, TypeEffectExploision.EffectE_xploision_Enemy_Sky1);
    }

    protected virtual void PlaySoundDestroy()
    {
        SoundManager.Instance.PlayFxSound("soundEnemyExplosion");
    }

    /// <summary>
    /// A destroyed gun takes its share (PartEnemy.GetSubHp) of this enemy's hp.
    /// </summary>
    public virtual void UpdateListGun(PartEnemy gun)
    {
        if (isDie || hp <= 0)
        {
            return;
        }
        hp -= gun.GetSubHp();
        ShowHp();
        if (hp <= 0)
        {
            FXExploision();
            Die();
        }
    }

    /// <summary>
    /// Extra hp for the chosen difficulty (TypeMode): none on Easy, half of hp on Normal, all of it
    /// again on Heroeic.
    /// </summary>
    public float HpBonusByMode(float hp)
    {
        return hp * 0.5f * ModeStep();
    }

    /// <summary>Extra bullet speed: 10% per difficulty step above Easy.</summary>
    public float BulletSpeedBonusByMode(float bulletSpeed)
    {
        return bulletSpeed * 0.1f * ModeStep();
    }

    /// <summary>Extra shoot chance: 5 points per difficulty step above Easy.</summary>
    public int ShotPercentBonusByMode()
    {
        return 5 * ModeStep();
    }

    /// <summary>True while the enemy is inside the screen edges (GameManager.tranSide*).</summary>
    public bool isCheckEnemyShoot()
    {
        return IsInsideScreen(0f);
    }

    /// <summary>
    /// Damage from an exploding enemy nearby. An enemy whose collider is off cannot be hit by it.
    /// </summary>
    public void CollisionBomb(float atk)
    {
        if (col != null && !col.enabled)
        {
            return;
        }
        HP(atk);
    }

    private int ModeStep()
    {
        return Mathf.Clamp(Singleton<GameManager>.Instance.profileUser.GetCurrentModeSelect(), (int)TypeMode.Easy, (int)TypeMode.Heroeic);
    }

    private bool IsInsideScreen(float margin)
    {
        GameManager gameManager = Singleton<GameManager>.Instance;
        Vector3 pos = transform.position;
        return pos.x >= gameManager.tranSideLeft.position.x - margin
            && pos.x <= gameManager.tranSideRight.position.x + margin
            && pos.y >= gameManager.tranSideBottom.position.y - margin
            && pos.y <= gameManager.tranSideTop.position.y + margin;
    }

    private void ShowHp()
    {
        if (g_Hp != null && !g_Hp.activeSelf)
        {
            g_Hp.SetActive(true);
        }
        scaleHp.x = hpMax > 0 ? Mathf.Clamp01(hp / hpMax) : 0;
        if (progressHp != null)
        {
            progressHp.localScale = scaleHp;
        }
    }

    /// <summary>False when obj is missing or already registered: that hit does no damage.</summary>
    private bool RegisterDPS(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        for (int i = 0; i < listOjbDPS.Length; i++)
        {
            if (obj.Equals(listOjbDPS[i]))
            {
                return false;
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
        return true;
    }

    private void FreeDPS()
    {
        timeDPS += Time.deltaTime;
        if (timeDPS < 1f)
        {
            return;
        }
        timeDPS = 0;
        for (int i = 0; i < listOjbDPS.Length; i++)
        {
            listOjbDPS[i] = null;
            isDamagePerSecond[i] = false;
        }
    }
}
