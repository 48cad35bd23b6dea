/*
 * Runs a level's scrolling map. InitData loads the island and wave lists from levelController,
 * pre-builds spline objects and enemy pools, and places the clouds. Each frame, UpdateMap and
 * UpdateWaves compare how far the island parent has scrolled down against each entry's start
 * height, and spawn islands and waves in list order. Waves and islands are handled one at a time
 * through a cursor (currentWave, currenIsland), a cached entry and an in-progress flag. Maps from
 * TypeMap.FIRE_1 upward use the island list as looping background tiles instead. Endless mode
 * reuses the component through SetupDataEndless, swapping island pools and cloud objects when the
 * zone changes.
 */
using DG.Tweening;
using SkyForce;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapController : MonoBehaviour
{
    public GameObject prefabObjGlowCloud;
    private GameObject objGlowCloud;
    public List<int> listLevelCloud;
    
    /*判斷是否可以生成*/
    public bool isWaveEnd { get; set; }
    
    /*物件管理*/
    /*雲*/
    private CloundController cloundController;

    /*波數量*/
    private int waveCount;

    /*前方已創建波數*/
    private int currentWave;

    /*是否正在創建波*/
    private bool isWavePathCreating;

    /*島嶼數量*/
    private int isLandCount;

    /*創島嶼數量*/
    private int currenIsland;

    /*是否正在創建島嶼*/
    private bool isIsLandPathCreating;

    /*已消失的島嶼數量*/
    private int isLandCountAppear;

    /*size背景向下位置*/
    private float yCheckIsland;

    /*size背景向下位置*/
    private float yCheckNewBg;

    /// <summary>
    /// Height of one background tile. yCheckNewBg and the wrap distance in MoveBgNew are both built
    /// on it.
    /// </summary>
    private const float offsetYSizeBg = 12.8f;

    /*創建用波數據*/
    private PathData infoPath;

    /*創建用path數據*/
    private Spline path;

    /*創建用島嶼數據*/
    private IslandData infoIsland;

    /*移動速度*/
    public float moveSpeed;

    /*島嶼群*/
    [SerializeField] private Transform transListIsland;

    [SerializeField] private SpawnStorm spawnStorm;

    //設置初始地點
    private Vector3 posStartListIsland;

    /*父物件*/
    public MoveBgStartGame moveBgStart;


    /*雲*/
    public GameObject objCloud;

    private GameObject zoneCloud;
    
    /*暫停背景(boss戰等)*/
    public bool isStopRunBGByBoss;
    
    /*停止背景(主線)*/
    public bool isStopBG;

    /*已出現的島嶼*/
    private List<InfoIsLandAppear> listIslandAppear;

    /*島嶼數據*/
    private List<IslandData> listIsLand;

    /*波主體 波紋路+波內容物(怪用)*/
    private List<PathData> listPath;

    /*已出現的path*/
    private List<Spline> listPathAppear;
    
    /*miniboss Path*/
    private List<Spline> listPathMiniboss;

    //=========================無盡模式Data===========================================
    private float distaneCheck = 0;
    /// <summary>
    /// Endless mode tracks the zone as Helper.currentZoneIgnoreStar() + 1. zoneBefore keeps the
    /// previous value, so pools and clouds are swapped only when it changes.
    /// </summary>
    private int zoneCurrent;
    private int zoneBefore;
    /// <summary>
    /// Per-zone caches, each sized 10 in InitModeEndless and indexed by zone number, so a zone's
    /// cloud objects are built once and reactivated later.
    /// </summary>
    private CloundController[] listCloudController;
    private GameObject[] listObjCloudStart;
    private GameObject objCloudStart;
    private bool isInitCloudInGame;
    private bool isUpdateIsland;
    /// <summary>
    /// Vertical correction added whenever a background tile wraps; set in InitBgNewZone.
    /// </summary>
    private float distanceBonus;
    //========================================================================================
    private List<GameObject> listBg = new List<GameObject>();

    /// <summary>
    /// Sets up a run, and the order matters. Endless state comes first, listIsLand must be assigned
    /// before InitBgNewZone reads it, and listPathAppear must be created before GetInfoPath fills
    /// it in the same order as listPath.
    /// </summary>
    public void InitData()
    {
        if (Singleton<GameManager>.Instance.profileUser.GetCurrentGameModeSelect() == GameMode.Endless)
        {
            InitModeEndless();
        }

        // Start height saved so SetupDataEndless can put the island parent back.
        posStartListIsland = transListIsland.transform.position;
        currentWave = 0;
        isWavePathCreating = false;
        currenIsland = 0;
        isIsLandPathCreating = false;
        listPathAppear = new List<Spline>();
        listPathMiniboss = new List<Spline>();
        isWaveEnd = false;
        /*取得用島嶼路線資料*/
        listIsLand = Singleton<GameController>.Instance.levelController.listIsLand;

        /*取得用波路線資料(含怪物)*/
        listPath = Singleton<GameController>.Instance.levelController.listPath;
        waveCount = listPath.Count;
        isLandCount = listIsLand.Count;
        isLandCountAppear = 0;
        // Islands go back to the pool once they fall 15 units below the bottom screen edge.
        // Background tiles wrap at 12.8 below it.
        yCheckIsland = Singleton<GameManager>.Instance.tranSideBottom.position.y - 15f;
        yCheckNewBg = Singleton<GameManager>.Instance.tranSideBottom.position.y - offsetYSizeBg;
        listIslandAppear = new List<InfoIsLandAppear>();
        InitBgNewZone();
        InstanceCloundStart();
        GetInfoPath();
        PoolEnemy();
        if (cloundController != null)
        {
            cloundController.Init();
        }

        // The storm spawner is keyed on the selected level and is later fed the island parent's
        // height every frame.
        spawnStorm.Init(Singleton<GameManager>.Instance.profileUser.GetCurrentLevelSelect());
    }

    private void InitModeEndless()
    {
        zoneCurrent = Helper.currentZoneIgnoreStar() + 1;
        zoneBefore = zoneCurrent;
        listCloudController = new CloundController[10];
        listObjCloudStart = new GameObject[10];
        isInitCloudInGame = false;
        isUpdateIsland = Random.Range(0, 2) > 0 ? true : false;
    }

    /// <summary>
    /// Restarts wave and island spawning for the next endless stage without rebuilding the
    /// component. The island parent returns to its start height. Old splines are destroyed before
    /// GetInfoPath appends new ones, so path indices match currentWave again. Islands still on
    /// screen go back to a pool.
    /// </summary>
    public void SetupDataEndless()
    {
        isUpdateIsland = Random.Range(0, 2) > 0 ? true : false;
        transListIsland.transform.position = posStartListIsland;
        currentWave = 0;
        isWavePathCreating = false;
        currenIsland = 0;
        isIsLandPathCreating = false;
        DestroyOldPath();
        isWaveEnd = false;
        listIsLand = Singleton<GameController>.Instance.levelController.listIsLand;
        listPath = Singleton<GameController>.Instance.levelController.listPath;
        waveCount = listPath.Count;
        isLandCount = listIsLand.Count;
        // zoneBefore and zoneCurrent change only in InitModeEndless and SetupCloudModeEndless. In
        // the same zone, on-screen islands return to the live pools; a new zone also moves whole
        // pools through InitPoolIslandNewZone.
        if (zoneCurrent == zoneBefore)
        {
            for (int i = 0; i < listIslandAppear.Count; i++)
            {
                listIslandAppear[i].isLand.SetActive(false);
                Singleton<GameController>.Instance.poolController.isLand[listIslandAppear[i].id].Store(listIslandAppear[i].isLand);
            }
        }
        else
        {
            InitPoolIslandNewZone();
        }

        isLandCountAppear = 0;
        listIslandAppear.Clear();
        GetInfoPath();
        spawnStorm.Init(Singleton<GameManager>.Instance.profileUser.GetCurrentLevelSelect());
    }

    /// <summary>
    /// Swaps the live island pools between zones. While IsStackPoolNull returns true, each object
    /// the live pool hands out through New is stored into the old zone's pool. The new zone's pools
    /// are then moved into the live pools the same way, index by index.
    /// </summary>
    private void InitPoolIslandNewZone()
    {
        for (int i = 0; i < listIslandAppear.Count; i++)
        {
            // Stored in the live pool; the loop below moves them to the old zone's pool.
            listIslandAppear[i].isLand.SetActive(false);
            Singleton<GameController>.Instance.poolController.isLand[listIslandAppear[i].id].Store(listIslandAppear[i].isLand);
        }

        // Both zone entries are looked up in tmpDictIsland, and index i addresses the live pools
        // and both zone arrays together.
        ObjectPooling<GameObject>[] poolOld = Singleton<GameController>.Instance.poolController.tmpDictIsland[zoneBefore];
        for (int i = 0; i < Singleton<GameController>.Instance.poolController.isLand.Length; i++)
        {
            while (Singleton<GameController>.Instance.poolController.isLand[i].IsStackPoolNull())
            {
                poolOld[i].Store(Singleton<GameController>.Instance.poolController.isLand[i].New());
            }
        }

        ObjectPooling<GameObject>[] poolNew = Singleton<GameController>.Instance.poolController.tmpDictIsland[zoneCurrent];
        for (int i = 0; i < Singleton<GameController>.Instance.poolController.isLand.Length; i++)
        {
            while (poolNew[i].IsStackPoolNull())
            {
                Singleton<GameController>.Instance.poolController.isLand[i].Store(poolNew[i].New());
            }
        }
    }

    /// <summary>
    /// Destroys the spline objects built for the previous stage. Entries for straight waves are
    /// null and skipped; every miniboss spline is destroyed.
    /// </summary>
    private void DestroyOldPath()
    {
        for (int i = 0; i < listPathAppear.Count; i++)
        {
            if (listPathAppear[i] != null)
            {
                Destroy(listPathAppear[i].gameObject);
            }
        }

        listPathAppear.Clear();
        for (int i = 0; i < listPathMiniboss.Count; i++)
        {
            Destroy(listPathMiniboss[i].gameObject);
        }
        listPathMiniboss.Clear();
    }

    /// <summary>
    /// Places the clouds for the current level. Levels in listLevelCloud get a zone-wide cloud
    /// prefab and hide objCloud, while other levels show objCloud and build in-game clouds. Any
    /// earlier zone cloud is destroyed first, so repeated calls do not stack them.
    /// </summary>
    public void InstanceCloundStart()
    {
        if (zoneCloud != null)
        {
            Destroy(zoneCloud);
        }

        int currentZone = Helper.currentZoneIgnoreStar();
        if (isZoneCloud())
        {
            zoneCloud = Instantiate(Singleton<GameController>.Instance.data.GetBGLevelCloud(currentZone), this.gameObject.transform);
            zoneCloud.SetActive(true);
            objCloud.SetActive(false);
            // Levels 11, 18 and 4 add the glow cloud and pass true to GetCloudStartGame; other
            // cloud levels use the one-argument form.
            if ((Singleton<GameManager>.Instance.profileUser.GetCurrentLevelSelect() == 11)
                || (Singleton<GameManager>.Instance.profileUser.GetCurrentLevelSelect() == 18)
                || (Singleton<GameManager>.Instance.profileUser.GetCurrentLevelSelect() == 4))
            {
                objGlowCloud = Instantiate(prefabObjGlowCloud, this.gameObject.transform);
                Instantiate(Singleton<GameController>.Instance.data.GetCloudStartGame(currentZone, true), moveBgStart.gameObject.transform);
            }
            else
            {
                Instantiate(Singleton<GameController>.Instance.data.GetCloudStartGame(currentZone), moveBgStart.gameObject.transform);
            }
        }
        else
        {
            if (!objCloud.activeSelf)
            {
                objCloud.SetActive(true);
            }

            if (zoneCloud != null)
            {
                zoneCloud.SetActive(false);
            }

            if (objGlowCloud != null)
            {
                Destroy(objGlowCloud);
            }

            InstanceCloudIngame(currentZone);
        }
    }

    /// <summary>
    /// Linear search of listLevelCloud for the selected level; an empty list gives false.
    /// </summary>
    public bool isZoneCloud()
    {
        for (int i = 0; i < listLevelCloud.Count; i++)
        {
            if (Singleton<GameManager>.Instance.profileUser.GetCurrentLevelSelect() == listLevelCloud[i])
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Endless mode routes to the per-zone cache, and Halloween events get only the start cloud.
    /// Other modes also create the in-game cloud controller once and reuse it, except levels 14, 60
    /// and 58, which get no in-game clouds.
    /// </summary>
    private void InstanceCloudIngame(int currentZone)
    {
        if (Singleton<GameManager>.Instance.profileUser.GetCurrentGameModeSelect() == GameMode.Endless)
        {
            int zone = Helper.currentZoneIgnoreStar();
            SetupCloudModeEndless(zone);
        }
        else if (Singleton<GameManager>.Instance.profileUser.GetCurrentGameModeSelect() == GameMode.EventHalloween)
        {
            Instantiate(Singleton<GameController>.Instance.data.GetCloudStartGame(currentZone), moveBgStart.gameObject.transform);
        }
        else
        {
            Instantiate(Singleton<GameController>.Instance.data.GetCloudStartGame(currentZone), moveBgStart.gameObject.transform);
            if (Singleton<GameManager>.Instance.profileUser.GetCurrentLevelSelect() == 14
                || Singleton<GameManager>.Instance.profileUser.GetCurrentLevelSelect() == 60
                || Singleton<GameManager>.Instance.profileUser.GetCurrentLevelSelect() == 58)
            {
                return;
            }
            if (cloundController == null)
            {
                cloundController = Instantiate(Singleton<GameController>.Instance.data.GetCloudIngame(currentZone), objCloud.transform);
            }
            cloundController.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shifts zoneBefore and zoneCurrent, then shows the start cloud cached for this zone, building
    /// it on the first visit and hiding the previous one.
    /// </summary>
    private void SetupCloudModeEndless(int currentZone)
    {
        zoneBefore = zoneCurrent;
        zoneCurrent = Helper.currentZoneIgnoreStar() + 1;
        if (listObjCloudStart[currentZone] == null)
        {
            if (objCloudStart == null)
            {
                objCloudStart = Instantiate(Singleton<GameController>.Instance.data.GetCloudStartGame(currentZone), moveBgStart.gameObject.transform);
            }
            else
            {
                objCloudStart.SetActive(false);
                objCloudStart = Instantiate(Singleton<GameController>.Instance.data.GetCloudStartGame(currentZone), moveBgStart.gameObject.transform);
                objCloudStart.SetActive(true);
            }

            listObjCloudStart[currentZone] = objCloudStart;
        }
        else
        {
            objCloudStart.SetActive(false);
            objCloudStart = listObjCloudStart[currentZone];
            objCloudStart.SetActive(true);
        }

        // Level 14 stops after the start cloud, as it does in the other modes.
        if (Singleton<GameManager>.Instance.profileUser.GetCurrentLevelSelect() == 14)
        {
            return;
        }

        // The first in-game cloud setup of a run happens at once. Later calls wait one second in
        // waitSetupCloundIngameEndless before swapping.
        if (isInitCloudInGame == false)
        {
            SetupCloudInGameEndless(currentZone);
            isInitCloudInGame = true;
            if (cloundController != null)
            {
                cloundController.Init();
            }
        }
        else
        {
            StartCoroutine(waitSetupCloundIngameEndless(currentZone));
        }
    }

    private IEnumerator waitSetupCloundIngameEndless(int currentZone)
    {
        yield return new WaitForSeconds(1);
        SetupCloudInGameEndless(currentZone);
        if (cloundController != null)
            cloundController.Init();
    }

    /// <summary>
    /// Within the same zone, the current controller is reused and cached. On a zone change it is
    /// hidden, and the zone's cached controller is reused or instantiated once.
    /// </summary>
    private void SetupCloudInGameEndless(int zone)
    {
        if (zoneCurrent == zoneBefore)
        {
            if (cloundController == null)
            {
                cloundController = Instantiate(Singleton<GameController>.Instance.data.GetCloudIngame(zone), objCloud.transform);
            }
            cloundController.gameObject.SetActive(true);
            listCloudController[zone] = cloundController;
        }
        else
        {
            if (cloundController)
            {
                cloundController.gameObject.SetActive(false);
            }

            if (listCloudController[zone] == null)
            {
                cloundController = Instantiate(Singleton<GameController>.Instance.data.GetCloudIngame(zone), objCloud.transform);
                listCloudController[zone] = cloundController;
            }
            else
            {
                cloundController = listCloudController[zone];
            }

            cloundController.gameObject.SetActive(true);
        }
    }

    /*創建path波*/
    IEnumerator InitWavePath(PathData infoPath, Spline path)
    {
        // Spawns one path wave's enemies at the first spline node, one every dataPath.offset
        // seconds. timeDelay starts at offset, so the first enemy appears on the first frame; with
        // offset 0.5 and 3 enemies, they appear at about 0, 0.5 and 1.0 s.
        int numEnemy = 0;
        int i = 0;
        // currentWave was incremented before this coroutine started, so wave is this wave's
        // 1-based number. For example, the last of 5 waves gives 5 == waveCount.
        int wave = currentWave;
        path.gameObject.SetActive(true);
        var dataPath = infoPath.infoWave;
        numEnemy = dataPath.listEnemy.Count;
        float timeDelay = dataPath.offset;
        // Spawning stops early if the game leaves its action state. The remaining enemies never
        // spawn, but the isWaveEnd check below still runs.
        while (numEnemy > 0 && Singleton<GameController>.Instance.isActionIngame)
        {
            timeDelay += Time.deltaTime;
            if (timeDelay >= dataPath.offset)
            {
                var enemyPath = Singleton<GameController>.Instance.poolController.SpawnEnemy(dataPath.listEnemy[i], path.splineNodes[0].Position).GetComponent<EnemyMoveFollowPath>();
                enemyPath.InitInfor(dataPath);
                enemyPath.InitPath(path, dataPath.wrapMode);
                // Only the enemy at indexEnemyDropItem carries the wave's item drops.
                if (dataPath.isDropItem && i == dataPath.indexEnemyDropItem)
                {
                    enemyPath.isDropItem = true;
                    enemyPath.listItemDrop = dataPath.listItemDrop;
                }
                Singleton<GameController>.Instance.listEnemy.Add(enemyPath);
                timeDelay = 0;
                numEnemy--;
                Singleton<GameController>.Instance.data.numEnemy++;
                i++;

                // The station and body counters grow as these types spawn; GetInfoPath keeps the
                // level totals separately.
                switch (enemyPath.typeEnemy)
                {
                    case TypeEnemy.H1:
                        Singleton<GameController>.Instance.data.numStations++;
                        break;

                    case TypeEnemy.BodyBoss1:
                    case TypeEnemy.Dust_Storm_Path:
                        Singleton<GameController>.Instance.data.numBody++;
                        break;
                }
            }

            yield return null;
        }

        // For the last path wave, isWaveEnd turns true only after its final enemy has spawned.
        if (waveCount == wave)
        {
            isWaveEnd = true;
        }
    }

    /*創建直行波*/
    private void InitWaveNormal(PathData waveNormal)
    {
        // Spawns a straight wave all at once, placing enemy i at listPosEnemy[i], so listPosEnemy
        // needs an entry for every enemy index.
        var listEnemy = waveNormal.infoWave.listEnemy;
        var listPosEnemy = waveNormal.infoWave.listPosEnemy;
        int count = listEnemy.Count;
        for (int i = 0; i < count; i++)
        {
            var enemy = Singleton<GameController>.Instance.poolController.SpawnEnemy(listEnemy[i], listPosEnemy[i]).GetComponent<EnemyController>();
            enemy.InitInfor(waveNormal.infoWave);
            if (waveNormal.infoWave.isDropItem && i == waveNormal.infoWave.indexEnemyDropItem)
            {
                enemy.isDropItem = true;
                enemy.listItemDrop = waveNormal.infoWave.listItemDrop;
            }
            Singleton<GameController>.Instance.listEnemy.Add(enemy);
            Singleton<GameController>.Instance.data.numEnemy++;
            switch (listEnemy[i])
            {
                case TypeEnemy.H1:
                    Singleton<GameController>.Instance.data.numStations++;
                    break;

                case TypeEnemy.BodyBoss1:
                    Singleton<GameController>.Instance.data.numBody += 1;
                    break;

                case TypeEnemy.Dust_Storm_Path:
                    Singleton<GameController>.Instance.data.numBody += 1;
                    break;
            }
        }
        // UpdateWaves increments currentWave before this call, so this is true while the last wave
        // spawns.
        if (waveCount == currentWave)
        {
            isWaveEnd = true;
        }
    }

    /*創建島嶼*/
    private void InitIsLand(IslandData infoIsland, TypeMap typeMap)
    {
        // Records the pooled island with its id, so it can be stored back into the matching pool
        // isLand[id].
        var infoIslandAppear = new InfoIsLandAppear();
        infoIslandAppear.id = infoIsland.isLandId;
        infoIslandAppear.isLand = Singleton<GameController>.Instance.poolController.SpawnIsland(infoIsland.isLandId, infoIsland.pos, transListIsland, typeMap);
        listIslandAppear.Add(infoIslandAppear);
        isLandCountAppear++;
    }

    /// <summary>
    /// On FIRE_1 and later maps, turns every listIsLand entry into an unparented background tile at
    /// its own position, kept in listBg for MoveBgNew.
    /// </summary>
    private void InitBgNewZone()
    {
        if (Singleton<GameController>.Instance.levelController.typeMap < TypeMap.FIRE_1)
        {
            return;
        }
        int count = listIsLand.Count;
        for (int i=0;i<count;i++)
        {
            InitBgNew(listIsLand[i], Singleton<GameController>.Instance.levelController.typeMap, listIsLand[i].pos);
        }

        // With tiles at 0, 12.8 and 25.6, distanceBonus is 25.6 - 2 × 12.8 = 0. A last tile placed
        // higher than the regular spacing adds that surplus to every wrap.
        distanceBonus = listIsLand[count - 1].pos.y - (count - 1) * offsetYSizeBg;
    }

    private void InitBgNew(IslandData infoIsland, TypeMap typeMap, Vector3 pos)
    {
        var infoIslandAppear = new InfoIsLandAppear();
        infoIslandAppear.id = infoIsland.isLandId;
        infoIslandAppear.isLand = Singleton<GameController>.Instance.poolController.SpawnIsland(infoIsland.isLandId, pos, null, typeMap);
        listBg.Add(infoIslandAppear.isLand);
    }

    /*島嶼路徑資料*/
    private void UpdateIsLand()
    {
        // Below FIRE_1, islands scroll with transListIsland. Later maps use the looping tiles
        // instead, so this returns at once.
        if (Singleton<GameController>.Instance.levelController.typeMap >= TypeMap.FIRE_1)
        {
            return;
        }
        /*創提示及創島*/
        if (isLandCount > currenIsland)
        {
            if (!isIsLandPathCreating)
            {
                isIsLandPathCreating = true;
                infoIsland = listIsLand[currenIsland];
            }

            // The scroll distance is the negated height of the island parent. For example, an
            // island with pos.y 40 spawns once the parent has moved below -25, which is 15 units
            // before its listed height.
            if ((transListIsland.position.y * -1f) > (infoIsland.pos.y - 15f))
            {
                currenIsland++;
                InitIsLand(infoIsland, Singleton<GameController>.Instance.levelController.typeMap);

                infoIsland = null;
                isIsLandPathCreating = false;
            }
        }

        /*消島*/
        for (int i = 0; i < isLandCountAppear; i++)
        {
            // Islands below yCheckIsland are disabled, stored back into the pool for their id, and
            // removed from listIslandAppear, with isLandCountAppear kept in step.
            if (listIslandAppear[i].isLand.transform.position.y < yCheckIsland)
            {
                listIslandAppear[i].isLand.SetActive(false);
                Singleton<GameController>.Instance.poolController.isLand[listIslandAppear[i].id].Store(listIslandAppear[i].isLand);
                listIslandAppear.RemoveAt(i);
                isLandCountAppear--;
                i = 0;
            }
        }
    }

    /*波路徑資料*/
    public void UpdateWaves()
    {

        // Advances at most one wave per call. The next entry and its spline stay cached until the
        // scroll distance passes posStart, so waves fire strictly in list order even when several
        // are already due.
        if (waveCount > currentWave)
        {
            if (!isWavePathCreating)
            {
                isWavePathCreating = true;
                infoPath = listPath[currentWave];
                // listPathAppear runs parallel to listPath (null for straight waves), so the same
                // index fetches this wave's spline.
                path = listPathAppear[currentWave];
            }
            switch (infoPath.typeMove)
            {
                case TypeMove.Path:
                    if ((transListIsland.position.y * -1f) > infoPath.posStart)
                    {
                        currentWave++;
                        StartCoroutine(InitWavePath(infoPath, path));
                        infoPath = null;
                        isWavePathCreating = false;
                    }
                    break;
                case TypeMove.Straight:
                    if ((transListIsland.position.y * -1f) > infoPath.posStart)
                    {
                        currentWave++;
                        InitWaveNormal(infoPath);
                        infoPath = null;
                        isWavePathCreating = false;
                    }
                    break;
            }
        }
    }

    /*雲背景移動*/
    public void UpdateMap()
    {
        // IsUpdateIsLand always returns true, so both branches update islands every frame before
        // the map moves.
        if (Singleton<GameManager>.Instance.profileUser.GetCurrentGameModeSelect() == GameMode.Endless)
        {
            if (IsUpdateIsLand())
            {
                UpdateIsLand();
            }
        }
        else
        {
            UpdateIsLand();
        }
        BGMove();
        spawnStorm.UpdateStorm(transListIsland.position.y);
    }

    public void BGMove()
    {
        // Looping tiles move only on FIRE_1 and later maps. The island parent moves on every map,
        // because wave start heights are measured from it.
        if (Singleton<GameController>.Instance.levelController.typeMap >= TypeMap.FIRE_1)
        {
            MoveBgNew();
        }
        MoveIsland();
        if (cloundController != null)
        {
            cloundController.UpdateClound();
        }
    }

    private void MoveBgNew()
    {
        for (int i = 0; i < listBg.Count; i++)
        {
            listBg[i].transform.position = listBg[i].transform.position - this.transform.up * moveSpeed * Time.deltaTime;
            // A tile that falls below yCheckNewBg jumps up by the whole strip length plus
            // distanceBonus. For example, 3 tiles with a bonus of 0 move it up 38.4.
            if (listBg[i].transform.position.y < yCheckNewBg)
            {
                Vector3 posNew = listBg[i].transform.position;
                posNew.y += listBg.Count * offsetYSizeBg + distanceBonus;
                listBg[i].transform.position = posNew;
            }
        }
    }
    
    private void MoveIsland()
    {
        transListIsland.position = transListIsland.position - this.transform.up * moveSpeed * Time.deltaTime;
    }

    /// <summary>
    /// Builds an inactive GameObject with a Spline whose nodes are child transforms at the wave's
    /// listPos local positions. It stays inactive until InitWavePath starts the wave, and
    /// DestroyOldPath removes it.
    /// </summary>
    private Spline CreatePath(PathData pathData)
    {
        var tmpGameObject = new GameObject();
        tmpGameObject.SetActive(false);
        var tmpSpline = tmpGameObject.AddComponent<Spline>();
        tmpSpline.nodeMode = Spline.ControlNodeMode.UseArray;
        tmpSpline.tangentMode = pathData.infoWave.tangentMode;
        int numPos = pathData.listPos.Count;
        tmpSpline.splineNodesTransform = new Transform[numPos];
        for (int i = 0; i < numPos; i++)
        {

            var node = new GameObject();
            node.transform.parent = tmpSpline.transform;
            node.transform.localPosition = pathData.listPos[i];
            tmpSpline.splineNodesTransform[i] = node.transform;
        }
        return tmpSpline;
    }

    public int GetWaveCount()
    {
        return waveCount;
    }

    public int GetWaveCurrent()
    {
        return currentWave;
    }

    //初始化信息处理
    private void GetInfoPath()
    {
        for (int i = 0; i < waveCount; i++)
        {
            if (listPath[i].typeMove == TypeMove.Path)
            {
                var path = CreatePath(listPath[i]);
                listPathAppear.Add(path);
            }
            else
            {
                listPathAppear.Add(null);
            }

            // Mission tallies: the listed walls, electric hazards, rockets, Y1 and body parts are
            // excluded, and H1 counts as a station. Every other type adds to TotalEnemy and
            // listTypeEnemyMission once per occurrence.
            for (int j = 0; j < listPath[i].infoWave.listEnemy.Count; j++)
            {
                //在这里对怪物数量进行统计
                switch (listPath[i].infoWave.listEnemy[j])
                {
                    case TypeEnemy.Electric_L1:
                    case TypeEnemy.Electric_M1:
                    case TypeEnemy.Electric_R1:
                    case TypeEnemy.Electric_V1:
                    case TypeEnemy.EnemyRocketK1Follow:
                    case TypeEnemy.EnemyWallLeft:
                    case TypeEnemy.EnemyWallMiddle:
                    case TypeEnemy.EnemyWallRight:
                    case TypeEnemy.ElectricHorizontal_Left:
                    case TypeEnemy.ElectricHorizontal_Middle:
                    case TypeEnemy.ElectricHorizontal_Right:
                    case TypeEnemy.ElectricHorizontal_Vertical:
                    case TypeEnemy.EnemyY1:
                    case TypeEnemy.Wall_Left:
                    case TypeEnemy.Wall_Middle:
                    case TypeEnemy.Wall_Right:
                    case TypeEnemy.BodyBoss1:
                    case TypeEnemy.Dust_Storm_Path:
                    case TypeEnemy.EnemyRocketK1:
                        break;

                    case TypeEnemy.H1:
                        Singleton<GameController>.Instance.data.TotalStation += 1;
                        break;

                    default:
                        Singleton<GameController>.Instance.data.TotalEnemy += 1;
                        Singleton<GameController>.Instance.data.listTypeEnemyMission.Add(listPath[i].infoWave.listEnemy[j]);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Counts how many of each enemy type the level spawns, indexed by the enum's byte value, and
    /// hands the counts to the pool controller. Every type's value must be below enemyData.Count.
    /// </summary>
    private void PoolEnemy()
    {
        //Pool enemy
        int[] countNum = new int[Singleton<GameManager>.Instance.listDataEnemys.enemyData.Count];
        for (int i = 0; i < waveCount; i++)
        {
            for (int j = 0; j < listPath[i].infoWave.listEnemy.Count; j++)
            {
                countNum[(byte)listPath[i].infoWave.listEnemy[j]]++;
            }
        }
        Singleton<GameController>.Instance.poolController.PoolEnemy(countNum);
    }

    public bool IsUpdateIsLand()
    {
        return true;
    }

    /// <summary>
    /// Miniboss splines registered here are destroyed along with the stage's other paths in
    /// DestroyOldPath.
    /// </summary>
    public void AddPathMiniboss(Spline path)
    {
        listPathMiniboss.Add(path);
    }
}
