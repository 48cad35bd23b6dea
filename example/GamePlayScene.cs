// The "GamePlay" scene built in code, in place of its scene and prefab files: camera, GameManager,
// the game controller with its pools and their prefabs (enemies and bosses, islands, items, texts,
// effects, bombs), the map, the ship, the HUD, and the lines the host prints.
using System;
using System.Collections.Generic;
using SkyForce;
using UnityEngine;
using UnityEngine.UI;

public static class GamePlayScene
{
    private static GameObject enemyBullet;

    public static void Build()
    {
        Camera camera = Shared.BuildCamera();
        CameraController cameraController = camera.gameObject.AddComponent<CameraController>();
        Kit.Set(cameraController, "aniCamera", camera.gameObject.AddComponent<Animator>());
        // The lambda is cached, so a scene built again adds no second listener.
        EventManager.Instance.AddListener<EventShakingCamera>(e => Kit.Print("camera shaken"));

        GameManager gameManager = Shared.BuildGameManager();
        gameManager.gameObject.SetActive(true);

        GameObject root = Kit.Obj("GameController", null, false);
        GameController game = root.AddComponent<GameController>();
        game.poolController = BuildPool(root);
        game.itemController = root.AddComponent<ItemController>();
        game.levelController = Kit.Obj("LevelController", root.transform).AddComponent<LevelController>();
        game.skillBombController = root.AddComponent<SkillBombController>();
        Kit.Set(game.skillBombController, "numberBomb", 4);
        Kit.Set(game.skillBombController, "distanceBomb", 1.5f);
        Kit.Set(game.skillBombController, "timeDelayToMove", 0.1f);
        game.mapController = BuildMap(game.data);
        game.shipController = BuildShip();
        GameObject canvas = BuildHud(game);

        // GameManager first (above), then the singletons, then their users; every Start waits for
        // the first frame, when all of them exist.
        root.SetActive(true);
        canvas.SetActive(true);
        game.mapController.gameObject.SetActive(true);
        game.shipController.gameObject.SetActive(true);
        Watch(game);
    }

    // ---------------------------------------------------------------- pools and prefabs

    private static PoolController BuildPool(GameObject go)
    {
        PoolController pool = go.AddComponent<PoolController>();
        enemyBullet = Bullet<UbhBullet>("EnemyBullet");
        foreach (TypeEnemy type in Enum.GetValues(typeof(TypeEnemy)))
        {
            pool.listPrefabEnemy.Add(BuildEnemy(type).gameObject);
        }
        // Island 0 is zone 6's house with its sun, island 1 holds the Halloween light.
        GameObject house = Kit.Prefab("Island0");
        house.AddComponent<MapHouseZone6>().Fx_SunSight = Kit.Obj("SunSight", house.transform);
        pool.listPrefabIsland.Add(house);
        GameObject halloween = Kit.Prefab("Island1");
        MapHalloween lights = halloween.AddComponent<MapHalloween>();
        Kit.Set(lights, "objLight", Kit.Obj("Light", halloween.transform, false));
        Kit.Set(lights, "timeActive", 3f);
        pool.listPrefabIsland.Add(halloween);
        foreach (TypeItem type in Enum.GetValues(typeof(TypeItem)))
        {
            BaseItem item = AddItem(Kit.Prefab("Item" + type), type);
            item.type = type;
            item.gameObject.AddComponent<CircleCollider2D>().radius = 0.2f;
            pool.listPrefabItem.Add(item.gameObject);
            DestroyTextItem text = Kit.Prefab("Text" + type).AddComponent<DestroyTextItem>();
            text.itemType = type;
            pool.listPrefabTextItem.Add(text);
        }
        foreach (TypeEffectExploision type in Enum.GetValues(typeof(TypeEffectExploision)))
        {
            pool.listPrefabFX.Add(Kit.Prefab(type.ToString()));
        }
        pool.prefabElementBomb = Kit.Prefab("ElementBomb").AddComponent<ElementBomb>();
        pool.prefabElementBomb.gameObject.AddComponent<CircleCollider2D>().radius = 0.4f;
        Kit.Set(pool.prefabElementBomb, "dmg", 50f);

        BulletGunSmallMiniBossG1 hand3 = Kit.Prefab("BulletHand3Q1").AddComponent<BulletGunSmallMiniBossG1>();
        hand3.gameObject.AddComponent<CircleCollider2D>().radius = 0.15f;
        Kit.Set(hand3, "objTypeC", Kit.Obj("TypeC", hand3.transform));
        Kit.Set(hand3, "objTypeX", Kit.Obj("TypeX", hand3.transform));
        pool.prefabBulletHand3Q1 = hand3;
        return pool;
    }

    private static BaseItem AddItem(GameObject go, TypeItem type)
    {
        switch (type)
        {
            case TypeItem.Coin: return go.AddComponent<CoinItem>();
            case TypeItem.Health: return go.AddComponent<HealthItem>();
            case TypeItem.LevelPlus: return go.AddComponent<LevelPlusItem>();
            case TypeItem.Magnet: return go.AddComponent<MagnetItem>();
            case TypeItem.Shield: return go.AddComponent<ShieldItem>();
            case TypeItem.Pow: return go.AddComponent<PowItem>();
            case TypeItem.Pumpkin: return go.AddComponent<PumpkinItem>();
            default: return go.AddComponent<BoxDeviceItem>();
        }
    }

    private static GameObject Bullet<T>(string name) where T : UbhBullet
    {
        GameObject go = Kit.Prefab(name);
        go.AddComponent<T>();
        go.AddComponent<CircleCollider2D>().radius = 0.1f;
        return go;
    }

    /// <summary>The prefab of each enemy kind: its class, collider, hp bar and guns.</summary>
    private static EnemyController BuildEnemy(TypeEnemy type)
    {
        switch (type)
        {
            case TypeEnemy.E1:
                return Shooter(Enemy<E1Tower>(type));
            case TypeEnemy.E2:
                return Shooter(Enemy<EnemyE2>(type));
            case TypeEnemy.EnemyRocketSlow:
                return Shooter(Enemy<EnemyRocketSlow>(type));
            case TypeEnemy.HelicopterRed:
            {
                HelicopterRed helicopter = PathEnemy<HelicopterRed>(type);
                Kit.Set(helicopter, "bulletController", Gun(helicopter.rotationEnemy, 3, 3));
                Kit.Set(helicopter, "speedRotate", 5f);
                return helicopter;
            }
            case TypeEnemy.Dust_Storm_Path:
            case TypeEnemy.EnemyLanding:
                return PathEnemy<EnemyMoveFollowPath>(type);
            case TypeEnemy.EnemyBlast8Direction:
                return Blast(Enemy<EnemyBlast8Direction>(type));
            case TypeEnemy.EnemyBlast8DirFollow:
            {
                EnemyBlast8DirFollow blast = Blast(Enemy<EnemyBlast8DirFollow>(type));
                Kit.Set(blast, "distaneMove", 3f);
                Kit.Set(blast, "speedMoveFollow", 3f);
                Kit.Set(blast, "speedRotate", 5f);
                return blast;
            }
            case TypeEnemy.EnemyBombExp:
            {
                EnemyBombExp bomb = Enemy<EnemyBombExp>(type);
                Kit.Set(bomb, "distanceColision", 2f);
                return bomb;
            }
            case TypeEnemy.EnemyRocketDirPlayer:
            case TypeEnemy.EnemyRocketK1Follow:
            {
                EnemyRocketDirPlayer rocket = Enemy<EnemyRocketDirPlayer>(type, 0.3f);
                Kit.Set(rocket, "timeFollowPlayer", 1.5f);
                return rocket;
            }
            case TypeEnemy.EnemyRocketK1:
            {
                RocketWarning rocket = Enemy<RocketWarning>(type, 0.3f);
                Kit.Set(rocket, "timeWarning", 1f);
                Kit.Set(rocket, "radiusExplosion", 1f);
                Kit.Set(rocket, "objWarning", Kit.Obj("Warning", rocket.transform));
                GameObject objRocket = Kit.Obj("Rocket", rocket.transform);
                Kit.Set(rocket, "objRocket", objRocket);
                // The falling rocket is what the gun can hit, not the point the wave spawns it at.
                rocket.col.enabled = false;
                CircleCollider2D col = objRocket.AddComponent<CircleCollider2D>();
                col.radius = 0.3f;
                rocket.col = col;
                return rocket;
            }
            case TypeEnemy.MinibossQ1:
                return BuildMinibossQ1();
            case TypeEnemy.Miniboss1Zone9:
                return BuildMiniboss1Zone9();
            case TypeEnemy.BigBoss1:
                return BuildBigBoss1();
            default:
                return Enemy<EnemyMoveStraight>(type);
        }
    }

    private static T Enemy<T>(TypeEnemy type, float radius = 0.5f) where T : EnemyController
    {
        T enemy = Kit.Prefab(type.ToString()).AddComponent<T>();
        enemy.typeEnemy = type;
        Body(enemy, radius);
        return enemy;
    }

    /// <summary>Collider, the turning body (rotationEnemy) and the hidden hp bar.</summary>
    private static void Body(EnemyController enemy, float radius)
    {
        // On a child, as AE3Bullet looks for the health on the hit collider's parent.
        CircleCollider2D col = Kit.Obj("Hit", enemy.transform).AddComponent<CircleCollider2D>();
        col.radius = radius;
        enemy.col = col;
        enemy.rotationEnemy = Kit.Obj("Body", enemy.transform).transform;
        enemy.g_Hp = Kit.Obj("Hp", enemy.transform, false);
        enemy.progressHp = Kit.Obj("HpBar", enemy.g_Hp.transform).transform;
    }

    private static T PathEnemy<T>(TypeEnemy type) where T : EnemyMoveFollowPath
    {
        T enemy = Enemy<T>(type);
        Kit.Set(enemy, "transShadowEnemy", Kit.Obj("Shadow", enemy.transform).transform);
        return enemy;
    }

    private static T Shooter<T>(T enemy) where T : EnemyController
    {
        Kit.Set(enemy, "baseBulletController", Gun(enemy.rotationEnemy, 3, 3));
        return enemy;
    }

    private static T Blast<T>(T enemy) where T : EnemyBlast8Direction
    {
        Kit.Set(enemy, "buletController", Gun(enemy.transform, 8, 8, 45f));
        return enemy;
    }

    /// <summary>One n-way shot of enemy bullets, aimed down, fired by a BulletController.</summary>
    private static BulletController Gun(Transform parent, int ways, int bullets, float between = 20f)
    {
        GameObject go = Kit.Obj("Gun", parent);
        BulletController gun = go.AddComponent<BulletController>();
        Kit.Set(gun, "listShot", new List<UbhBaseShot> { Shot(go, ways, bullets, between) });
        return gun;
    }

    /// <summary>Waves of n-way shots (1, 3, 5 ... ways) fired one at a time.</summary>
    private static MultiBulletController MultiGun(Transform parent, int waves)
    {
        GameObject go = Kit.Obj("Gun", parent);
        MultiBulletController gun = go.AddComponent<MultiBulletController>();
        for (int i = 0; i < waves; i++)
        {
            gun.listWave.Add(Shot(go, 1 + 2 * i, 1 + 2 * i, 15f));
        }
        return gun;
    }

    private static UbhNwayShot Shot(GameObject go, int ways, int bullets, float between)
    {
        UbhNwayShot shot = go.AddComponent<UbhNwayShot>();
        shot.m_bulletPrefab = enemyBullet;
        shot.m_wayNum = ways;
        shot.m_bulletNum = bullets;
        shot.m_betweenAngle = between;
        shot.m_centerAngle = 180f;
        shot.m_bulletSpeed = 3f;
        return shot;
    }

    /// <summary>A gun of a boss: its own collider and hp bar, a turret, and a (multi-wave) gun.</summary>
    private static T Part<T>(BattleShip ship, Transform parent, string name, float x, float y, float ratioHp, bool isMultiGun = false) where T : PartEnemy
    {
        GameObject go = Kit.Obj(name, parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        T part = go.AddComponent<T>();
        Body(part, 0.3f);
        Kit.Set(part, "box", part.col);
        Kit.Set(part, "animatorGun", go.AddComponent<Animator>());
        Kit.Set(part, "imgBreak", Kit.Obj("Break", go.transform, false));
        part.transformEnemy = part.rotationEnemy;
        part.ratioHpGun = ratioHp;
        part.bulletController = isMultiGun ? MultiGun(part.rotationEnemy, 3) : (BaseBulletController)Gun(part.rotationEnemy, 3, 3);
        ship.listGuns.Add(part);
        return part;
    }

    private static Transform Point(string name, Transform parent, float x, float y)
    {
        Transform point = Kit.Obj(name, parent).transform;
        point.localPosition = new Vector3(x, y, 0);
        return point;
    }

    /// <summary>A spline through node children at the given local points.</summary>
    private static Spline Path(GameObject go, params float[] xy)
    {
        Spline spline = go.AddComponent<Spline>();
        for (int i = 0; i < xy.Length; i += 2)
        {
            Point("Node" + i / 2, go.transform, xy[i], xy[i + 1]);
        }
        return spline;
    }

    private static EnemyController BuildMinibossQ1()
    {
        MinibossQ1Controller boss = Enemy<MinibossQ1Controller>(TypeEnemy.MinibossQ1, 1f);
        boss.animatorController = boss.gameObject.AddComponent<Animator>();
        boss.dmgHand3 = 5f;
        boss.listTransPosShootHand3 = new List<Transform>();
        for (int i = 0; i < 5; i++)
        {
            boss.listTransPosShootHand3.Add(Point("ShootHand3_" + i, boss.transform, -0.8f + 0.4f * i, -0.9f));
        }
        boss.listGuns = new List<PartEnemy>();
        PartHand1 hand1 = Part<PartHand1>(boss, boss.transform, "Hand1", -0.35f, -0.7f, 0.3f, true);
        PartHand2 hand2 = Part<PartHand2>(boss, boss.transform, "Hand2", 0.35f, -0.7f, 0.3f, true);
        Kit.Set(hand1, "transArm", Kit.Obj("Arm", hand1.transform).transform);
        Kit.Set(hand2, "transArm", Kit.Obj("Arm", hand2.transform).transform);
        return boss;
    }

    /// <summary>
    /// Guns 0-4 on the body; 5-6 on the right small gun (listGunSmalll[0]) and 7-8 on the left one,
    /// with three waves each. Body FSM: 0 move start, 1-3 the attacks. Small-gun FSM: 0 move start,
    /// 1 snack, 2 build, 3 out of screen (the ids the actions ask for make the cycle 1, 3, 2, 1 ...).
    /// </summary>
    private static EnemyController BuildMiniboss1Zone9()
    {
        Miniboss1Zone9Controller boss = Enemy<Miniboss1Zone9Controller>(TypeEnemy.Miniboss1Zone9, 1f);
        boss.moveLine = ScriptableObject.CreateInstance<MoveLineAction>();
        boss.moveLineGunSmallLeft = ScriptableObject.CreateInstance<MoveLineAction>();
        boss.moveLineGunSmallRight = ScriptableObject.CreateInstance<MoveLineAction>();
        boss.animatorBodyAttack = boss.gameObject.AddComponent<Animator>();
        boss.bulletController = MultiGun(boss.rotationEnemy, 3);
        boss.listGuns = new List<PartEnemy>();
        for (int i = 0; i < 5; i++)
        {
            Part<PartEnemyGunMiniboss1Z9>(boss, boss.transform, "Gun" + i, -0.6f + 0.3f * i, -0.7f, 0.08f);
        }
        Transform right = Point("GunSmallRight", boss.transform, 1.4f, -0.4f);
        Transform left = Point("GunSmallLeft", boss.transform, -1.4f, -0.4f);
        Part<PartEnemyGunMiniboss1Z9>(boss, right, "Gun5", -0.2f, 0f, 0.08f, true);
        Part<PartEnemyGunMiniboss1Z9>(boss, right, "Gun6", 0.2f, 0f, 0.08f, true);
        Part<PartEnemyGunMiniboss1Z9>(boss, left, "Gun7", -0.2f, 0f, 0.08f, true);
        Part<PartEnemyGunMiniboss1Z9>(boss, left, "Gun8", 0.2f, 0f, 0.08f, true);
        boss.listGunSmalll = new List<GameObject> { right.gameObject, left.gameObject };
        boss.listTranGunSmallBuild = new List<Transform> { Point("BuildRight", boss.transform, 0.8f, -0.2f), Point("BuildLeft", boss.transform, -0.8f, -0.2f) };
        boss.fsmBodyBoss = Fsm(boss.transform, "FSMBody",
            go => go.AddComponent<Miniboss1MoveStartAction>(), go => go.AddComponent<GunOutAttackAction>(),
            go => go.AddComponent<GunInAttackAction>(), go => go.AddComponent<GunHeadAttackAction>());
        boss.fsmGunSmallBoss = Fsm(boss.transform, "FSMGunSmall",
            go => go.AddComponent<GunSmallMoveStart>(), go => go.AddComponent<GunSnackAction>(),
            go => go.AddComponent<GunBuildAction>(), go => go.AddComponent<GunOutScreenAction>());
        return boss;
    }

    /// <summary>An FSMBoss whose state i holds the action made by actions[i].</summary>
    private static FSMBoss Fsm(Transform parent, string name, params Func<GameObject, FSMActionBoss>[] actions)
    {
        GameObject go = Kit.Obj(name, parent);
        FSMBoss fsm = go.AddComponent<FSMBoss>();
        List<FSMStateBoss> states = new List<FSMStateBoss>();
        foreach (Func<GameObject, FSMActionBoss> action in actions)
        {
            FSMStateBoss state = go.AddComponent<FSMStateBoss>();
            Kit.Set(state, "actions", new List<FSMActionBoss> { action(go) });
            states.Add(state);
        }
        Kit.Set(fsm, "listState", states);
        return fsm;
    }

    /// <summary>Guns 0-5 wave 1, 6-7 wave 2, 8 the laser gun (lowest, hit first), 9 the circle gun.</summary>
    private static EnemyController BuildBigBoss1()
    {
        BigBoss1Controller boss = Enemy<BigBoss1Controller>(TypeEnemy.BigBoss1, 1.2f);
        boss.listGuns = new List<PartEnemy>();
        float[] at = { -0.9f, -0.2f, -0.6f, -0.8f, -0.3f, -1f, 0.3f, -1f, 0.6f, -0.8f, 0.9f, -0.2f, -0.5f, 0.5f, 0.5f, 0.5f, 0f, -1.3f, 0f, 0.2f };
        for (int i = 0; i < 10; i++)
        {
            Part<PartEnemy>(boss, boss.transform, "Gun" + i, at[2 * i], at[2 * i + 1], 0.06f);
        }

        GameObject path = Kit.Prefab("BigBoss1Path");
        Path(path, 0f, 0f, -2f, -3f, 2f, -6f, 0f, -11f);
        InfoWave wave = path.AddComponent<InfoWave>();
        wave.listEnemy = new List<TypeEnemy> { TypeEnemy.EnemyLanding, TypeEnemy.EnemyLanding, TypeEnemy.EnemyLanding };
        wave.listPosEnemy = new List<Vector3>();
        wave.wrapMode = WrapMode.Once;
        wave.offset = 0.5f;
        wave.HPBonus = 0;
        wave.pathSpeed = 0;
        wave.BulletSpeedBonus = 0;
        boss.listPaths = new List<InfoWave> { wave };
        boss.transEnemyLanding = Point("EnemyLandingPoint", boss.transform, 0f, -1f);

        EnemyLanding landing = Kit.Obj("EnemyLanding", boss.transform, false).AddComponent<EnemyLanding>();
        Kit.Set(landing, "tranRotation", Kit.Obj("Body", landing.transform).transform);
        Kit.Set(landing, "tranShadow", Kit.Obj("Shadow", landing.transform).transform);
        SplineAnimator landingMove = landing.gameObject.AddComponent<SplineAnimator>();
        landingMove.speed = 0.5f;
        landingMove.spline = Path(Kit.Obj("EnemyLandingPath", boss.transform), 0f, -0.5f, 0f, -1.5f);
        Kit.Set(boss, "enemyLanding", landing);

        boss.animatorBoss = boss.gameObject.AddComponent<Animator>();
        GameObject laze = Kit.Obj("LazeGun", boss.transform, false);
        Kit.Set(boss, "objLazeGun", laze);
        boss.animatorLaze = laze.AddComponent<Animator>();
        Kit.Set(boss, "objBreak", Kit.Obj("BigBoss1Break", boss.transform, false));
        boss.dataExplosion = new DataExplosion
        {
            objExploDie = Kit.Obj("ExploDie", boss.transform, false),
            objExploDieFinish = Kit.Obj("ExploDieFinish", boss.transform, false)
        };
        return boss;
    }

    // ---------------------------------------------------------------- map, ship, HUD

    private static MapController BuildMap(GameData data)
    {
        GameObject go = Kit.Obj("Map", null, false);
        MapController map = go.AddComponent<MapController>();
        map.moveSpeed = 2f;
        // Levels 2 and 4 show the zone cloud instead of the scrolling one; level 4 also the glow cloud.
        map.listLevelCloud = new List<int> { 2, 4 };
        Kit.Set(map, "transListIsland", Kit.Obj("ListIsland", go.transform).transform);
        map.objCloud = Kit.Obj("Cloud", go.transform);
        map.moveBgStart = Kit.Obj("BgStart", go.transform).AddComponent<MoveBgStartGame>();
        Kit.Set(map.moveBgStart, "speed", 1.5f);

        SpawnStorm storm = Kit.Obj("SpawnStorm", go.transform).AddComponent<SpawnStorm>();
        storm.dataStorm = Kit.Asset<DataStorm>("storm.json");
        storm.gStorm = Kit.Prefab("Storm");
        storm.gStorm.AddComponent<ParticleSystem>();
        Kit.Set(map, "spawnStorm", storm);

        MoveGlowClound glow = Kit.Prefab("GlowCloud").AddComponent<MoveGlowClound>();
        Kit.Set(glow, "speed", 1f);
        Kit.Set(glow, "listGlowClound", new List<Transform> { Point("Glow0", glow.transform, 0f, 0f), Point("Glow1", glow.transform, 0f, 35.28f) });
        map.prefabObjGlowCloud = glow.gameObject;

        data.listCloudStartGame.Add(Kit.Prefab("CloudStart"));
        data.listCloudStartGameAlt.Add(Kit.Prefab("CloudStartAlt"));
        data.listBGLevelCloud.Add(Kit.Prefab("ZoneCloud"));
        CloundController cloud = Kit.Prefab("CloudIngame").AddComponent<CloundController>();
        cloud.listClound = new List<Transform>();
        for (int i = 0; i < 4; i++)
        {
            cloud.listClound.Add(Point("Cloud" + i, cloud.transform, i % 2 == 0 ? -1f : 1f, 8.5f * i));
        }
        Kit.Set(cloud, "cloundRandom", Point("CloudRandom", cloud.transform, 7f, 20f));
        data.listCloudIngame.Add(cloud);
        return map;
    }

    /// <summary>
    /// The ship sits at (0, -4) and fires three lanes of ShipBullets straight up; its AE guns fire
    /// a homing AE2Bullet on the left and an AE3Bullet on the right, which bursts into two rows of
    /// four ShipBullets from the gun's WaveAE3Special.
    /// </summary>
    private static ShipController BuildShip()
    {
        GameObject go = Kit.Obj("Ship", new Vector3(0, -4, 0), Kit.Obj("Player").transform, false);
        ShipController ship = go.AddComponent<ShipController>();
        go.AddComponent<CircleCollider2D>().radius = 0.3f;
        GameObject shipBullet = Bullet<ShipBullet>("ShipBullet");
        WaveAEShot gun = Point("ShipGun", go.transform, 0f, 0.5f).gameObject.AddComponent<WaveAEShot>();
        gun.m_bulletPrefab = shipBullet;
        gun.m_bulletNum = 3;
        gun.m_bulletSpeed = 12f;
        Kit.Set(gun, "laneSpace", 0.4f);
        Kit.Set(ship, "gun", gun);
        WaveAEShot ae2 = Point("GunAE2", go.transform, -0.6f, 0.3f).gameObject.AddComponent<WaveAEShot>();
        ae2.m_bulletPrefab = Bullet<AE2Bullet>("AE2Bullet");
        ae2.m_bulletNum = 1;
        ae2.m_bulletSpeed = 8f;
        ae2.isAELeft = true;
        WaveAEShot ae3 = Point("GunAE3", go.transform, 0.6f, 0.3f).gameObject.AddComponent<WaveAEShot>();
        ae3.m_bulletPrefab = Bullet<AE3Bullet>("AE3Bullet");
        ae3.m_bulletNum = 1;
        ae3.m_bulletSpeed = 4f;
        WaveAE3Special burst = ae3.gameObject.AddComponent<WaveAE3Special>();
        burst.m_bulletPrefab = shipBullet;
        burst.m_bulletNum = 8;
        burst.m_wayNum = 4;
        burst.m_centerAngle = 0f;
        burst.m_betweenAngle = 90f;
        burst.m_bulletSpeed = 8f;
        Kit.Set(ae3.m_bulletPrefab.GetComponent<AE3Bullet>(), "wave", burst);
        Kit.Set(ship, "listGunAE", new List<WaveAEShot> { ae2, ae3 });
        Kit.Set(ship, "objShield", Kit.Obj("Shield", go.transform, false));
        ship.shipData.transformShip = go.transform;
        return ship;
    }

    private static GameObject BuildHud(GameController game)
    {
        GameObject canvas = Kit.Obj("Canvas", null, false);
        canvas.AddComponent<Canvas>();
        UIController ui = canvas.AddComponent<UIController>();
        ui.topUIPanel = Kit.Obj("TopUIPanel", canvas.transform).AddComponent<TopUIPanel>();
        ui.topUIPanel.txtScore = Kit.Text("Score", ui.topUIPanel.transform, "0");
        ui.topUIPanel.txtPumpkin = Kit.Text("Pumpkin", ui.topUIPanel.transform, "0");
        ui.topUIPanel.objBoxDevice = Kit.Image("BoxDevice", ui.topUIPanel.transform).gameObject;
        ui.topUIPanel.objBoxDevice.SetActive(false);
        game.uiController = ui;

        UIIngame ingame = Kit.Obj("UIIngame", canvas.transform).AddComponent<UIIngame>();
        ingame.btTapToStart = Kit.Button("TapToStart", ingame.transform, "Tap to start");
        ingame.uiWinController = Kit.Obj("UIWin", ingame.transform, false).AddComponent<UIWinController>();
        ingame.uiWinController.btReplay = Kit.Button("Replay", ingame.uiWinController.transform);
        ingame.listGiftBossMode = Shared.BuildGifts(ingame.uiWinController.transform);
        // The HUD's bomb button, wired as its OnClick would be in the inspector.
        Kit.Button("Bomb", canvas.transform).onClick.AddListener(game.skillBombController.InstanceBomb);

        ComboView combo = Kit.Obj("ComboView", canvas.transform).AddComponent<ComboView>();
        combo.gameObject.AddComponent<RectTransform>();
        List<GameObject> texts = new List<GameObject>();
        foreach (string text in new[] { "Cool", "Great", "Excellent", "Perfect", "Incredible" })
        {
            texts.Add(Kit.Obj("Combo" + text, combo.transform, false));
        }
        Kit.Set(combo, "listTextCombo", texts);
        Kit.Set(combo, "aniCombo", combo.gameObject.AddComponent<Animation>());
        Kit.Set(combo, "txtCountEnemyDie", Kit.Text("ComboCount", combo.transform));
        Kit.Set(combo, "txtCombo", Kit.Text("ComboText", combo.transform));
        Kit.Set(combo, "gFX", Kit.Obj("ComboFX", combo.transform, false));
        Kit.Set(combo, "icon", Kit.Image("ComboIcon", combo.transform).gameObject);
        Kit.Set(combo, "txtCoin", Kit.Obj("ComboCoin", combo.transform).AddComponent<SpriteRenderer>());
        Kit.Set(combo, "canvasGroup", combo.gameObject.AddComponent<CanvasGroup>());
        game.comboView = combo;

        UIMissionIngame mission = Kit.Obj("UIMissionIngame", canvas.transform).AddComponent<UIMissionIngame>();
        mission.listIcon = Kit.Blanks("MissionIcon", 3);
        mission.bgProgress = Kit.Blank("MissionProgress");
        mission.bgComplete = Kit.Blank("MissionComplete");
        mission.elementUIMissionIngame1 = MissionRow("Mission1", mission.transform);
        mission.elementUIMissionIngame2 = MissionRow("Mission2", mission.transform);
        game.uiMissionIngame = mission;
        return canvas;
    }

    private static ElementUIMissionIngame MissionRow(string name, Transform parent)
    {
        Image bg = Kit.Image(name, parent);
        ElementUIMissionIngame row = bg.gameObject.AddComponent<ElementUIMissionIngame>();
        row.imgBG = bg;
        row.imgIcon = Kit.Image(name + "Icon", bg.transform);
        row.txtContend = Kit.Text(name + "Text", bg.transform);
        return row;
    }

    // ---------------------------------------------------------------- printed lines

    private static void Watch(GameController game)
    {
        GameData data = game.data;
        Func<bool> loaded = () => game.levelController.listPath.Count > 0;
        Kit.Watch("level", () => loaded() ? Singleton<GameManager>.Instance.profileUser.GetCurrentLevelSelect() + " (" + game.levelController.typeMap + ")" : null);
        Kit.Watch("game state", () => (GameState)game.fsmController.GameFSM.currentState.GetId());
        Kit.Watch("waves started", () => loaded() ? game.mapController.GetWaveCurrent() + "/" + game.mapController.GetWaveCount() : null);
        Kit.Watch("enemies spawned", () => data.numEnemy);
        Kit.Watch("enemies killed", () => data.numEnemyDie);
        Kit.Watch("bosses", Bosses(game));
        Kit.Watch("boss phase", () =>
        {
            foreach (EnemyController e in game.listEnemy)
            {
                if (e is MinibossQ1Controller q)
                {
                    return "MinibossQ1 Hand" + (((Common.FSM.FSM)Kit.Get(q, "fsm")).currentState.GetId() + 1);
                }
                if (e is Miniboss1Zone9Controller z)
                {
                    FSMStateBoss small = (FSMStateBoss)Kit.Get(z.fsmGunSmallBoss, "currentState");
                    return "Miniboss1Zone9 small guns " + (small == null ? "waiting" : small.GetActions()[0].GetType().Name);
                }
                if (e is BigBoss1Controller b)
                {
                    return "BigBoss1 " + (BigBoss1State)b.fsmBigBoss1Controller.GameFSM.currentState.GetId() + (((GameObject)Kit.Get(b, "objLazeGun")).activeSelf ? " laser" : "");
                }
            }
            return null;
        });
        Kit.Watch("coins", () => data.coin);
        Kit.Watch("items taken", ItemsTaken());
        Kit.Watch("score", () => game.uiController.topUIPanel.txtScore.text);
        Kit.Watch("pumpkins", () => game.uiController.topUIPanel.txtPumpkin.text);
        Kit.WatchShown(game.uiController.topUIPanel.objBoxDevice);
        Kit.Watch("ship hp", () => game.shipController.hp);
        Kit.Watch("bombs", () => ((List<ElementBomb>)Kit.Get(game.skillBombController, "listElementBomb"))?.Count);
        GameObject comboFX = (GameObject)Kit.Get(game.comboView, "gFX");
        Text comboCount = (Text)Kit.Get(game.comboView, "txtCountEnemyDie");
        Kit.Watch("combo", () => comboFX.activeSelf ? comboCount.text : "hidden");
        ElementUIMissionIngame kills = game.uiMissionIngame.elementUIMissionIngame1;
        ElementUIMissionIngame stations = game.uiMissionIngame.elementUIMissionIngame2;
        Kit.Watch("mission 1", () => kills.gameObject.activeSelf ? kills.txtContend.text : "hidden");
        Kit.Watch("mission 2", () => stations.gameObject.activeSelf ? stations.txtContend.text : "hidden");
        object spawnStorm = Kit.Get(game.mapController, "spawnStorm");
        Kit.Watch("storm", () =>
        {
            GameObject storm = (GameObject)Kit.Get(spawnStorm, "storm");
            return storm == null ? null : (storm.GetComponent<ParticleSystem>().isPlaying ? "on" : "off");
        });
        Kit.WatchShown(Singleton<UIIngame>.Instance.uiWinController.gameObject);
        Kit.Watch("boss rewards", () => Singleton<GameManager>.Instance.profileUser.GetCurrentGameModeSelect() == GameMode.BossMode && game.fsmController.GameFSM.currentState.GetId() == (int)GameState.Win ? Shared.Gifts(Singleton<UIIngame>.Instance.listGiftBossMode) : null);
    }

    /// <summary>The live bosses with the guns each has left; "none" once the last one has gone.</summary>
    private static Func<object> Bosses(GameController game)
    {
        bool seen = false;
        return () =>
        {
            List<string> bosses = new List<string>();
            foreach (EnemyController enemy in game.listEnemy)
            {
                BattleShip boss = enemy as BattleShip;
                if (boss != null && boss.tmpListGuns != null)
                {
                    bosses.Add(boss.typeEnemy + (boss.countGuns > 0 ? " (" + boss.countGuns + " guns)" : " (hull open)"));
                }
            }
            seen |= bosses.Count > 0;
            return bosses.Count > 0 ? string.Join(", ", bosses) : (seen ? "none" : null);
        };
    }

    /// <summary>Counts pickups by the pickup texts that newly appear; shows the latest kind.</summary>
    private static Func<object> ItemsTaken()
    {
        int taken = 0;
        string last = "";
        HashSet<DestroyTextItem> shown = new HashSet<DestroyTextItem>();
        return () =>
        {
            DestroyTextItem[] now = UnityEngine.Object.FindObjectsOfType<DestroyTextItem>();
            foreach (DestroyTextItem text in now)
            {
                if (!shown.Contains(text))
                {
                    taken++;
                    last = text.itemType.ToString();
                }
            }
            shown = new HashSet<DestroyTextItem>(now);
            return taken == 0 ? null : taken + " (" + last + ")";
        };
    }
}
