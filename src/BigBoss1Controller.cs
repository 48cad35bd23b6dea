/*
 * Drives a multi-gun boss. A state machine built in Awake steers movement and enemy spawning,
 * while per-frame timers fire the gun groups that InitInfor splits listGuns into. The guns fire in
 * two volleys and a periodic laser; destroying the laser gun unlocks a circle gun and the spawn
 * cycle. Each destroyed gun reports back through UpdateListGun, which shrinks the groups and
 * lowers hp, and once no guns remain it makes the hull hittable. InitInfor must run after Awake,
 * because it starts the machine that Awake creates.
 */
using Common.FSM;
using SkyForce;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BigBoss1Controller : BattleShip
{
    public List<InfoWave> listPaths;

    public Transform transEnemyLanding;

    [SerializeField] private EnemyLanding enemyLanding;

    public Animator animatorBoss;

    [SerializeField] private GameObject objLazeGun;
    [SerializeField] private GameObject objBreak;
    public Animator animatorLaze;

    public DataExplosion dataExplosion;

    public FSMBigBoss1Controller fsmBigBoss1Controller { get; set; } 

    public Vector3 pointTarget1 { get; set; }
    public Vector3 pointTarget2 { get; set; }
    public Vector3 pointTarget3 { get; set; }
    public Vector3 pointTarget4 { get; set; }
    public Vector3 pointTarget5 { get; set; }

    /// <summary>
    /// Fixed set of five targets. listTmpPointTarget is the working copy that RemovePointTarget
    /// drains and RestPointTarget refills.
    /// </summary>
    private List<Vector3> listPointTarget;

    public List<Vector3> listTmpPointTarget { get; set; }

    /// <summary>
    /// Public so other code can re-arm spawning; CheckSpawnEnemy clears it each time it triggers a
    /// spawn.
    /// </summary>
    public bool isStartSpawn = true;

    private float timeShootWave1;
    private float timeShootWave2;
    private float timeToSpawnEnemy;
    private float timeToShootLaze;
    private float timeMinToShootCircle;

    public float timeMinToMove { get; set; }

    private List<PartEnemy> gunWave1;
    private List<PartEnemy> gunWave2;
    private List<PartEnemy> gunLaze;
    private List<PartEnemy> gunCircle;

    private bool isStartShoot;
    private bool isStartGunCircle;
    private float timeWave1;
    private float timeWave2;
    private float timeSpawnEnemy;
    private float timeShootLaze;
    private float timeShootCircle;
    private bool isGunWave1 = true;

    private void Awake()
    {
        fsmBigBoss1Controller = new FSMBigBoss1Controller();
        fsmBigBoss1Controller.InitFSM(this);
    }

    public override void InitInfor(InfoWave infoWave)
    {
        base.InitInfor(infoWave);
        dataExplosion.Init();
        fsmBigBoss1Controller.GameFSM.Start((int)BigBoss1State.StartMove);

        // Splits listGuns by index: 0–5 fire the first volley, 6–7 the second, 8 is the laser gun
        // and 9 the circle gun, so listGuns needs at least ten entries.
        gunWave1 = new List<PartEnemy>();
        gunWave2 = new List<PartEnemy>();
        gunLaze = new List<PartEnemy>();
        gunCircle = new List<PartEnemy>();
        for (int i = 0; i < 6; i++)
        {
            gunWave1.Add(listGuns[i]);
        }
        for (int j = 6; j < 8; j++)
        {
            gunWave2.Add(listGuns[j]);
        }
        gunLaze.Add(listGuns[8]);
        gunCircle.Add(listGuns[9]);
        // Init must come after the groups exist, because it hides gunCircle[0].
        Init();
    }

    private void Init()
    {
        moveSpeed = 1.5f;
        pointTarget1 = new Vector3(0, 1.6f, 0);
        pointTarget2 = new Vector3(0.65f, 1.6f, 0);
        pointTarget3 = new Vector3(-0.95f, 1.6f, 0);
        pointTarget4 = new Vector3(0.65f, 2.51f, 0);
        pointTarget5 = new Vector3(-0.95f, 2.51f, 0);
        listPointTarget = new List<Vector3>();
        listPointTarget.Add(pointTarget1);
        listPointTarget.Add(pointTarget2);
        listPointTarget.Add(pointTarget3);
        listPointTarget.Add(pointTarget4);
        listPointTarget.Add(pointTarget5);
        listTmpPointTarget = new List<Vector3>();
        RestPointTarget();

        // Starts equal to its 0.5 s interval, so the first volley fires on the first frame after
        // shooting is enabled.
        timeWave1 = 0.5f;
        timeShootWave1 = 0.5f;
        timeShootWave2 = 4f;
        timeToSpawnEnemy = 5f;
        timeToShootLaze = 7f;
        timeMinToShootCircle = 2f;
        timeMinToMove = 1.5f;

        // The circle gun stays hidden until SetStartGunCircle shows it after the laser gun is
        // destroyed.
        gunCircle[0].gameObject.SetActive(false);

        // Gun colliders start disabled; ActiveBoxGun(true) is what makes the guns hittable.
        ActiveBoxGun(false);

        isGunWave1 = true;
        isStartShoot = false;
        isStartGunCircle = false;
        isStartSpawn = true;
    }

    /// <summary>
    /// Refills only when the working list is empty, so a partly drained list is left as is; after
    /// all five points are removed it goes back to five.
    /// </summary>
    public void RestPointTarget()
    {
        if (listTmpPointTarget.Count > 0)
        {
            return;
        }
        for (int i = 0; i < listPointTarget.Count; i++)
        {
            listTmpPointTarget.Add(listPointTarget[i]);
        }
    }

    /// <summary>
    /// Matching uses Vector3 equality, so only a point equal to one of the five targets is removed
    /// and any other point is ignored.
    /// </summary>
    public void RemovePointTarget(Vector3 point)
    {
        if (listTmpPointTarget.Contains(point))
        {
            listTmpPointTarget.Remove(point);
        }
    }

    public override void UpdateEnemy(Vector3 dir)
    {
        // The FSM steps first, so a state change made this frame is in place before the gun timers
        // run; the dir argument is not used.
        fsmBigBoss1Controller.GameFSM.Update();
        RotationGun();
        CheckShootWave1();
        CheckShootWave2();
        CheckShootLaze();
        CheckSpawnEnemy();
        CheckShootGunCircle();
        DamagePerSecond();
    }

    public InfoWave InstantiatePath(InfoWave path)
    {
        return Instantiate(path);
    }

    public void ActiveEnemyLanding(bool isActive)
    {
        enemyLanding.gameObject.SetActive(isActive);
    }

    public void SetStartShoot(bool _isStartShoot)
    {
        isStartShoot = _isStartShoot;
    }

    /// <summary>
    /// While shooting is on, every 0.5 s each first-volley gun gets one UpdateEnemy call, and the
    /// gun applies its own fire timer and shot chance on top.
    /// </summary>
    private void CheckShootWave1()
    {
        if (!isStartShoot)
        {
            return;
        }

        timeWave1 += Time.deltaTime;
        if (timeWave1 >= timeShootWave1)
        {
            Wave1Shoot();
            timeWave1 = 0;
            isGunWave1 = false;
        }
    }

    private void Wave1Shoot()
    {
        for (int i = 0; i < gunWave1.Count; i++)
        {
            gunWave1[i].UpdateEnemy(Vector3.zero);
        }
    }

    /// <summary>
    /// Same pattern for the two second-volley guns, on a 4 s interval.
    /// </summary>
    private void CheckShootWave2()
    {
        if (!isStartShoot)
        {
            return;
        }

        timeWave2 += Time.deltaTime;
        if (timeWave2 >= timeShootWave2)
        {
            Wave2Shoot();
            timeWave2 = 0;
            isGunWave1 = true;
        }
    }

    private void Wave2Shoot()
    {
        for (int i = 0; i < gunWave2.Count; i++)
        {
            gunWave2[i].UpdateEnemy(Vector3.zero);
        }
    }

    /// <summary>
    /// Runs only while the laser gun is alive. The timer keeps counting while the beam is up, so
    /// shots are 7 s apart and each 5.25 s beam ends before the next one starts.
    /// </summary>
    private void CheckShootLaze()
    {
        if (!isStartShoot || gunLaze.Count <= 0)
        {
            return;
        }

        timeShootLaze += Time.deltaTime;
        if (timeShootLaze >= timeToShootLaze)
        {
            timeShootLaze = 0;
            ShootLaze();
        }
    }

    private void ShootLaze()
    {
        animatorBoss.SetBool(Helper.lazeShoot, true);
        objLazeGun.SetActive(true);
        StartCoroutine(DisableLaze());
    }

    /// <summary>
    /// Holds the beam for 5 s, plays its end animation and hides it 0.25 s later. If the laser gun
    /// dies in the meantime, UpdateListGun hides the beam early and this coroutine still clears the
    /// animator flag.
    /// </summary>
    private IEnumerator DisableLaze()
    {
        yield return new WaitForSeconds(5);
        animatorLaze.SetTrigger(Helper.destroyLazeBoss);
        yield return new WaitForSeconds(0.25f);
        objLazeGun.SetActive(false);
        animatorBoss.SetBool(Helper.lazeShoot, false);
    }

    /// <summary>
    /// Spawning waits until the laser gun is gone (gunLaze empty), the boss is alive and
    /// isStartSpawn is set. After 5 s it switches the FSM to SpawnEnemy once and disarms itself.
    /// </summary>
    private void CheckSpawnEnemy()
    {
        if (!isStartShoot || gunLaze.Count > 0 || !isStartSpawn)
        {
            return;
        }
        if (isDie)
        {
            return;
        }

        timeSpawnEnemy += Time.deltaTime;
        if (timeSpawnEnemy >= timeToSpawnEnemy)
        {
            fsmBigBoss1Controller.ChangeState(BigBoss1State.SpawnEnemy);
            timeSpawnEnemy = 0;
            isStartSpawn = false;
        }
    }

    /// <summary>
    /// Fires the circle gun every 2 s, but only after SetStartGunCircle has enabled it, the laser
    /// gun is gone and the circle gun still exists.
    /// </summary>
    private void CheckShootGunCircle()
    {
        if (!isStartGunCircle)
        {
            return;
        }

        if (!isStartShoot || gunLaze.Count > 0)
        {
            return;
        }

        if (gunCircle.Count <= 0)
        {
            return;
        }
        timeShootCircle += Time.deltaTime;
        if (timeShootCircle >= timeMinToShootCircle)
        {
            gunCircle[0].UpdateEnemy(Vector3.zero);
            timeShootCircle = 0;
        }
    }

    /// <summary>
    /// Turns every gun in listGuns toward the player, including destroyed guns whose objects are
    /// inactive, since UpdateListGun never removes from this list.
    /// </summary>
    private void RotationGun()
    {
        for (int i = 0; i < listGuns.Count; i++)
        {
            listGuns[i].RotationToShip();
        }
    }

    /// <summary>
    /// Called by a PartEnemy when its hp reaches zero. Removing the laser gun hides the beam, plays
    /// the rotate animation and, 1 s later, activates the circle gun.
    /// </summary>
    public override void UpdateListGun(PartEnemy gun)
    {
        tmpListGuns.Remove(gun);
        if (gunWave1.Contains(gun))
        {
            gunWave1.Remove(gun);
        }

        if (gunWave2.Contains(gun))
        {
            gunWave2.Remove(gun);
        }

        if (gunLaze.Contains(gun))
        {
            objLazeGun.SetActive(false);
            gunLaze.Remove(gun);
            animatorBoss.SetTrigger(Helper.gunRotate);
            StartCoroutine(SetStartGunCircle());
        }

        if (gunCircle.Contains(gun))
        {
            gunCircle.Remove(gun);
        }
        // Each destroyed gun costs the boss its share of hp: hpMax 1000 with ratioSubHp 0.1 takes
        // 100. When the last gun falls, hp is set to 1 and the hull collider is enabled so the
        // hull can now be hit.
        countGuns--;
        hp -= gun.GetSubHp();
        DropItem();
        if (countGuns <= 0)
        {
            hp = 1f;
            ActiveCollider(true);
        }
    }

    /// <summary>
    /// Walks the first countGuns entries of tmpListGuns; UpdateListGun removes from that list and
    /// decrements countGuns together, which keeps the two in step.
    /// </summary>
    public void ActiveBoxGun(bool isActive)
    {
        for(int i = 0; i < countGuns; i++)
        {
            tmpListGuns[i].ActiveBoxCollider(isActive);
        }
    }

    private IEnumerator SetStartGunCircle()
    {
        yield return new WaitForSeconds(1f);
        isStartGunCircle = true;
        gunCircle[0].gameObject.SetActive(true);
    }

    /// <summary>
    /// isDie is set first so CheckSpawnEnemy stops at once. The rest plays the explosion, removes
    /// the boss from the game, clears its bullets and awards score and coins.
    /// </summary>
    protected override void Die()
    {
        isDie = true;
        dataExplosion.ActiveExplosion();
        GameController.Instance.RemoveEnemy(this, false);
        objBreak.SetActive(true);
        g_Hp.SetActive(false);
        ActiveCollider(false);
        PlaySoundDestroy();
        UbhSingletonMonoBehavior<UbhBulletManager>.instance.RemoveAllBulletAppear();
        GameController.Instance.data.numEnemyDie++;
        GameController.Instance.uiController.topUIPanel.ShowScore(score);
        GameController.Instance.AddCoin(coin);
    }

    protected override void PlaySoundDestroy()
    {
        SoundManager.Instance.PlayFxSound("soundBossExplosion");
    }
}
