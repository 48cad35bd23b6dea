/*
 * Plays level 1 and drives single enemies spawned from the pool to check several things: enemy
 * stats, movement, shooting, death effects, area damage and damage-per-second sources. Most facts
 * spawn enemies through Spawn, which also adds them to the game's enemy list. Drive then stands in
 * for the game loop, advancing frames and calling UpdateEnemy on a copy of that list, so an enemy
 * removed from the list stops moving and shooting. Bullets and Shake read the bullet pool and the
 * camera animator, so asserts can see what enemy code only triggers.
 */
using System;
using System.Collections.Generic;
using SkyForce;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class EnemyTests
{
    [Fact]
    public void EachEnemyKindOfLevel1IsKilledByTheShipsGun()
    {
        GameController g = Play.Level(1);
        // Seeding Random after the level loads makes the waves, shot chances and drops repeat from
        // run to run, so the set of kinds seen stays fixed.
        UnityEngine.Random.InitState(1);
        var kinds = new HashSet<TypeEnemy>();
        var killed = new HashSet<TypeEnemy>();
        var live = new List<EnemyController>();
        // After Update, before the trigger phase: enemies shot in their first frame are seen too.
        Action look = () =>
        {
            // An enemy counts as killed only if it was listed in the previous frame, has left the
            // list, and is dead with hp at or below zero. An enemy that merely leaves the screen
            // is removed without that hp, so it never counts.
            foreach (EnemyController e in live)
            {
                if (!g.listEnemy.Contains(e) && e.isDie && e.hp <= 0)
                {
                    killed.Add(e.typeEnemy);
                }
            }
            // The snapshot is copied, so later removals from listEnemy still show up as
            // differences on the next frame.
            live = new List<EnemyController>(g.listEnemy);
            live.ForEach(e => kinds.Add(e.typeEnemy));
        };
        Engine.OnFrame += look;
        try
        {
            Assert.True(Host.Tap("TapToStart"));
            Assert.True(Play.Until(() => Play.Lines.Contains("UIWin shown"), 80));
        }
        finally
        {
            // The handler is detached even when an assert throws, so it does not keep running in
            // later facts that share Engine.
            Engine.OnFrame -= look;
        }
        Assert.Equal(10, kinds.Count);
        // Set equality requires every kind seen during the run to have been killed at least once
        // by the end.
        Assert.Equal(kinds, killed);
        Assert.True(Shake().IsTriggerSet(Helper.shaking));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void StatsScaleByWaveThenDifficultyThenOneModeMultiplierThenEndlessRoundWithHpMaxLast()
    {
        GameController g = Play.Level(1);
        // Heroeic is set once for all rows. Only the game mode changes per row, and roundEndless 2
        // stays set for every row.
        Singleton<GameManager>.Instance.profileUser.SetCurrentModeSelect((int)TypeMode.Heroeic);
        Kit.Set(g, "roundEndless", 2);
        GeneralConfig config = ServerConfigManager.Instance.Config.genaralConfig;
        // hp0 lives on the shared server config, so it is put back to 1 in finally to keep it from
        // leaking into other facts.
        config.hp0 = 2f;
        // Default bonus 0.5 is used for hp, path speed and bullet speed alike. Bullet speed then
        // traces as 3 × 1.5 = 4.5, and Heroeic's +20% gives 5.4 in every row.
        InfoWave w = Wave();
        // Base hp 20, bullet speed 3; wave +50% each; Heroeic doubles hp, adds 20% bullet speed
        // and 10 shoot points; then hp0 2, hp1 1.2 or hp5 1.5; then 1.2 for 2 rounds.
        var cases = new (GameMode mode, float hp, float bullet, int shoot)[]
        {
            (GameMode.Campaign, 60 * 1.2f, 5.4f, 60),
            (GameMode.Endless, 60 * 1.2f * 1.2f, 5.4f, 60),
            (GameMode.BossMode, 60 * 1.5f * 1.2f, 5.4f, 60),
            (GameMode.Pvp1vs1, 60 * 2f * 1.2f, 5.4f, 60),
        };
        try
        {
            foreach (var c in cases)
            {
                foreach (TypeEnemy type in new[] { TypeEnemy.EnemyRocketSlow, TypeEnemy.HelicopterRed })
                {
                    Singleton<GameManager>.Instance.profileUser.SetCurrentGameModeSelect(c.mode);
                    EnemyController e = Spawn(type, 0, 0, w);
                    // Hp starts at 20 × 1.5 = 30 and Heroeic doubles it to 60. The rows differ
                    // only in the factors after 60, and the assert allows 3 decimals.
                    Assert.Equal(c.hp, e.hp, 3);
                    // hpMax must equal hp after every multiplier, so hpMax is set last.
                    Assert.Equal(e.hp, e.hpMax);
                    Assert.Equal(c.bullet, e.bulletSpeed, 3);
                    // Move speed takes the wave's pathSpeed bonus of 0.5 but no mode multiplier.
                    Assert.Equal(e.enemyData.moveSpeed * 1.5f, e.moveSpeed, 3);
                    Assert.Equal(c.shoot, e.shootPercent);
                }
            }
        }
        finally
        {
            config.hp0 = 1f;
        }
    }

    [Fact]
    public void StraightAndPathEnemiesMoveTheirWayAndTheShadowTurnsWithThePath()
    {
        Play.Level(1);
        EnemyController h1 = Spawn(TypeEnemy.H1, 0, 2);
        Spline path = new GameObject("Path").AddComponent<Spline>();
        foreach (float x in new[] { -3f, 3f })
        {
            Transform node = new GameObject("Node").transform;
            node.position = new Vector3(x, 0, 0);
            node.SetParent(path.transform, true);
        }
        // Wave(0) leaves path speed unscaled, so position along the path depends only on elapsed
        // time.
        var heli = (HelicopterRed)Spawn(TypeEnemy.HelicopterRed, -3, 0, Wave(0));
        var once = (EnemyMoveFollowPath)Spawn(TypeEnemy.EnemyLanding, -3, 0, Wave(0));
        heli.InitPath(path, WrapMode.PingPong);
        once.InitPath(path, WrapMode.Once);
        // Kit reads the enemy's transShadowEnemy member so its rotation can be checked.
        Transform shadow = (Transform)Kit.Get(heli, "transShadowEnemy");
        Drive(1);
        // Drive hands UpdateEnemy Vector3.down, so the straight enemy falls moveSpeed units in one
        // second from y = 2.
        Assert.Equal(2 - h1.moveSpeed, h1.transform.position.y, 3);
        // The path runs x = -3 to 3. Reaching x = 0 after 1 s means one pass takes 2 s, and the
        // shadow faces along +x at 90°.
        Assert.Equal(0, heli.transform.position.x, 2);
        Assert.Equal(90, shadow.eulerAngles.z, 1);
        Drive(2);
        Assert.IsType<SplineAnimatorPingpong>(heli.splineAnimator);
        // At 3 s the ping-pong enemy has reached 3 at 2 s and come back to 0, so its shadow has
        // turned to 270°. The Once enemy stays at x = 3.
        Assert.Equal(0, heli.transform.position.x, 2);
        Assert.Equal(270, shadow.eulerAngles.z, 1);
        Assert.Equal(3, once.transform.position.x, 2);
    }

    [Fact]
    public void BigBoss1sEnemyLandingPlaysItsPathOnce()
    {
        Play.Level(1);
        var boss = (BigBoss1Controller)Spawn(TypeEnemy.BigBoss1, 0, 3);
        Transform landing = ((EnemyLanding)Kit.Get(boss, "enemyLanding")).transform;
        // Boss y is 3, so the landing path runs from 2.5 to 1.5. After 1 s it is halfway at 2, it
        // ends at 1.5 at 2 s, and it holds there because the path plays once.
        boss.ActiveEnemyLanding(true);
        // Its path runs from 0.5 to 1.5 below the boss, at half a path a second.
        Host.Run(1);
        Assert.Equal(2, landing.position.y, 2);
        Host.Run(1.5f);
        Assert.Equal(1.5f, landing.position.y, 2);
        Host.Run(2);
        Assert.Equal(1.5f, landing.position.y, 2);
    }

    [Fact]
    public void EnemiesShootOnTheirTimerByChanceAndBulletsCarryTheShootersAtk()
    {
        GameController g = Play.Level(1);
        ShipController ship = g.shipController;
        EnemyController sure = Spawn(TypeEnemy.E2, 0, 2), never = Spawn(TypeEnemy.E2, 3, 2);
        // Only sure gets a 100% chance. never keeps its default chance, and the asserts require it
        // to fire nothing.
        sure.shootPercent = 100;
        Drive(1.48f);
        Assert.Empty(Bullets(true));
        // No bullet exists at 1.48 s and three exist by 1.52 s, which places the shot timer
        // between the two.
        Drive(0.04f);
        Assert.Equal(3, Bullets(true).Count);
        Assert.All(Bullets(true), b => Assert.Equal(sure.atk, b.atk));
        // Taking sure off the list stops Drive from updating it, so it fires no more rounds while
        // a bullet reaches the ship.
        g.listEnemy.Remove(sure);
        Assert.True(Play.Until(() => ship.hp < ship.maxHp, 3));
        // Exactly one bullet of the three must hit, costing the ship one atk.
        Assert.Equal(ship.maxHp - sure.atk, ship.hp);
        Drive(3);
        Assert.Empty(Bullets(true));

        // Ship Damage is what the player's bullets carry as atk. sure is then moved in front of
        // the ship's gun.
        ship.Damage = 7;
        sure.transform.position = new Vector3(0, -2.5f, 0);
        ((WaveAEShot)Kit.Get(ship, "gun")).Shot();
        Assert.All(Bullets(false), b => Assert.Equal(7, b.atk));
        Host.Run(0.2f);
        // 30 is E2's starting hp here. Three bullets of atk 7 leave 30 − 21 = 9, and sure still
        // takes hits although it is off the enemy list.
        Assert.Equal(30 - 3 * 7, sure.hp);
        Assert.Equal(30, never.hp);
    }

    [Fact]
    public void AKilledEnemyExplodesScoresPaysDropsItsItemsAndGoesBackToItsPool()
    {
        GameController g = Play.Level(1);
        EnemyController e1 = Spawn(TypeEnemy.E1, -2, 2), slow = Spawn(TypeEnemy.EnemyRocketSlow, 2, 2);
        slow.isDropItem = true;
        slow.listItemDrop = e1.listItemDrop = new List<ItemDrop>
        {
            new ItemDrop { typeItem = TypeItem.Coin, number = 3 }, new ItemDrop { typeItem = TypeItem.Health, number = 1 }
        };
        // e1 keeps isDropItem off, so its item list drops nothing; only its explosion effect
        // appears, at its position.
        e1.HP(100);
        Assert.Empty(Object.FindObjectsOfType<BaseItem>());
        Assert.Equal(e1.transform.position, GameObject.Find("EffectE_xploision_Enemy_Water2(Clone)").transform.position);
        slow.HP(100);
        // slow drops one object per listed item entry's count, so 3 coins plus 1 health makes 4
        // BaseItems.
        Assert.Equal(4, Object.FindObjectsOfType<BaseItem>().Length);
        Assert.Equal(slow.transform.position, GameObject.Find("EffectE_xploision_Enemy_Sky3(Clone)").transform.position);
        Assert.Equal("35", g.uiController.topUIPanel.txtScore.text);
        Assert.Equal(3, g.data.coin);
        Assert.Equal(2, g.data.numEnemyDie);
        Assert.Empty(g.listEnemy);
        Assert.False(e1.gameObject.activeSelf);
        // The pool hands back the same deactivated object, which shows the dead enemy was returned
        // to it.
        Assert.Same(e1.gameObject, g.poolController.SpawnEnemy(TypeEnemy.E1, Vector3.zero));
    }

    [Fact]
    public void EnemyBombExpHurtsTheEnemiesWithinItsDistanceByItsAtkPercentOfTheirHpMaxAndShakesTheCamera()
    {
        Play.Level(1);
        // bomb sits at y 2. near is 1.9 away and far is 2.1 away, which puts the blast distance
        // between the two.
        EnemyController bomb = Spawn(TypeEnemy.EnemyBombExp, 0, 2), near = Spawn(TypeEnemy.E2, 0, 3.9f);
        EnemyController far = Spawn(TypeEnemy.E2, 0, -0.1f), hidden = Spawn(TypeEnemy.E2, 1, 2), weak = Spawn(TypeEnemy.E2, -1, 2);
        // With its collider off, hidden is not found by the blast, so the blast picks targets
        // through colliders.
        hidden.col.enabled = false;
        weak.hp = 10;
        Assert.False(Shake().IsTriggerSet(Helper.shaking));
        bomb.HP(100);
        // 50% of E2's hpMax of 30 takes 15 off. weak has only 10 hp, so the same hit kills it.
        Assert.Equal(15, near.hp);
        Assert.Equal(30, far.hp);
        Assert.Equal(30, hidden.hp);
        Assert.True(weak.isDie);
        Assert.True(Shake().IsTriggerSet(Helper.shaking));
    }

    [Fact]
    public void EnemyBlast8DirectionFiresWhenItDiesAndTheFollowKindHomesThenBlowsUp()
    {
        GameController g = Play.Level(1);
        // Killing it with HP(100) must release all 8 enemy bullets at once.
        Spawn(TypeEnemy.EnemyBlast8Direction, 2, 3).HP(100);
        Assert.Equal(8, Bullets(true).Count);
        g.shipController.transform.position = new Vector3(2, -1, 0);
        EnemyController follow = Spawn(TypeEnemy.EnemyBlast8DirFollow, 0, 0);
        Drive(0.5f);
        // The ship starts √5 ≈ 2.24 away, and the gap shrinks by 1.5 in 0.5 s, i.e. 3 units a
        // second toward the ship.
        Assert.Equal(Math.Sqrt(5) - 1.5, Vector3.Distance(follow.transform.position, g.shipController.transform.position), 2);
        Drive(2.4f);
        Assert.False(follow.isDie);
        Drive(0.2f);
        Assert.True(follow.isDie);
        // The follow kind dies between 2.9 s and 3.1 s with its hp untouched, so it blows itself
        // up rather than being shot.
        Assert.Equal(20, follow.hp);
    }

    [Fact]
    public void EnemyRocketDirPlayerSteersAtTheShipForItsFollowTimeAndGoesAfterSixSecondsOffScreen()
    {
        GameController g = Play.Level(1);
        Transform ship = g.shipController.transform;
        EnemyController rocket = Spawn(TypeEnemy.EnemyRocketDirPlayer, 3, 5), still = Spawn(TypeEnemy.EnemyRocketDirPlayer, -2, 2);
        // With zero speed, still never leaves the screen, so it must stay listed past six seconds.
        still.moveSpeed = 0;
        Drive(1);
        ship.position = new Vector3(-3, -4, 0);
        Vector3 from = rocket.transform.position;
        // Within the first second the rocket still steers: its next step points straight at the
        // ship's new position.
        Same(Step(rocket), ship.position - from);
        Drive(0.6f);
        Vector3 heading = Step(rocket);
        ship.position = new Vector3(3, -4, 0);
        // After a further 0.6 s the heading no longer follows the ship, so the follow time ends
        // between those points.
        Same(heading, Step(rocket));
        Drive(4.2f);
        Assert.Contains(rocket, g.listEnemy);
        Drive(0.2f);
        // About six seconds in total pass before the rocket is dropped from the list.
        Assert.DoesNotContain(rocket, g.listEnemy);
        Assert.Contains(still, g.listEnemy);
    }

    [Fact]
    public void RocketWarningWarnsThenStrikesAndHurtsTheShipOnlyWithinItsRadius()
    {
        ShipController ship = Play.Level(1).shipController;
        foreach (float offset in new[] { 0.9f, 1.1f })
        {
            EnemyController r = Spawn(TypeEnemy.EnemyRocketK1, 0, 4);
            GameObject warning = (GameObject)Kit.Get(r, "objWarning");
            Vector3 target = (Vector3)Kit.Get(r, "target");
            // The ship sits 0.9 or 1.1 to the side of the strike point, on either side of the
            // damage radius.
            ship.transform.position = target + new Vector3(offset, 0, 0);
            float hp = ship.hp;
            Drive(0.96f);
            Assert.True(warning.activeSelf);
            // At 0.96 s the warning is up and the rocket is still above the screen at 7.4.
            Assert.Equal(7.4f, ((GameObject)Kit.Get(r, "objRocket")).transform.position.y, 3);
            Drive(2);
            Assert.False(warning.activeSelf);
            Assert.True(r.isDie);
            // Only the 0.9 offset costs the ship the rocket's atk; at 1.1 its hp is unchanged.
            Assert.Equal(offset < 1 ? hp - r.atk : hp, ship.hp);
        }
        Assert.True(Shake().IsTriggerSet(Helper.shaking));
    }

    [Fact]
    public void RocketWarningOfLevel2IsShotDownAsItFallsIntoTheScreen()
    {
        GameController g = Play.Level(2);
        // The seed makes the level-2 waves repeat so a RocketWarning turns up within ten seconds.
        UnityEngine.Random.InitState(1);
        Assert.True(Host.Tap("TapToStart"));
        Assert.True(Play.Until(() => g.listEnemy.Exists(e => e is RocketWarning), 10));
        EnemyController r = g.listEnemy.Find(e => e is RocketWarning);
        Assert.True(Play.Until(() => !g.listEnemy.Contains(r), 3));
        Assert.True(r.isDie && r.hp <= 0);
        // The rocket must die by damage while its falling part is between 5 and 6.4, below the 7.4
        // it starts from.
        Assert.InRange(((GameObject)Kit.Get(r, "objRocket")).transform.position.y, 5f, 6.4f);
    }

    [Fact]
    public void DamagePerSecondSourcesHurtOnceUntilTheirSlotsAreFreedEachSecond()
    {
        Play.Level(1);
        var boss = (BattleShip)Spawn(TypeEnemy.MinibossQ1, 0, 3);
        // The same rule is checked on a plain E2 and on one of the boss's guns.
        foreach (EnemyController e in new[] { Spawn(TypeEnemy.E2, 2, 2), boss.listGuns[0] })
        {
            object a = new object(), b = new object();
            float hp = e.hp;
            e.HP(5, true, a);
            e.HP(5, true, a);
            e.HP(5, true, b);
            // Of the four hits, the second from a and the null one do nothing, leaving hp − 10.
            e.HP(5, true, null);
            Assert.Equal(hp - 10, e.hp);
            Drive(1.04f);
            // After a second, a's slot is free again and its hit lands, giving hp − 15.
            e.HP(5, true, a);
            Assert.Equal(hp - 15, e.hp);
        }
    }

    private static InfoWave Wave(float bonus = 0.5f)
    {
        InfoWave w = new GameObject("Wave").AddComponent<InfoWave>();
        // One value sets the hp, path-speed and bullet-speed bonuses alike, so Wave(0) means no
        // scaling at all.
        w.HPBonus = w.pathSpeed = w.BulletSpeedBonus = bonus;
        return w;
    }

    private static EnemyController Spawn(TypeEnemy type, float x, float y, InfoWave wave = null)
    {
        GameController g = GameController.Instance;
        EnemyController e = g.poolController.SpawnEnemy(type, new Vector3(x, y, 0)).GetComponent<EnemyController>();
        // A null wave is passed straight through to InitInfor. Facts that give no wave rely on
        // that leaving stats at their base values.
        e.InitInfor(wave);
        // Adding to listEnemy is what makes Drive update the enemy and the game count it.
        g.listEnemy.Add(e);
        return e;
    }

    /// <summary>Runs frames, updating the enemies as the game loop does once the game is on.</summary>
    private static void Drive(float seconds)
    {
        // The 1e-4 margin keeps float build-up in t from adding one extra frame. For example, 1 s
        // at the frame step runs exactly its whole number of frames.
        for (float t = 0; t < seconds - 1e-4f; t += Host.Dt)
        {
            Host.Run(Host.Dt);
            // Iterating a copy lets UpdateEnemy remove enemies from listEnemy without breaking the
            // loop.
            foreach (EnemyController e in new List<EnemyController>(GameController.Instance.listEnemy))
            {
                e.UpdateEnemy(Vector3.down);
            }
        }
    }

    private static Vector3 Step(EnemyController e)
    {
        Vector3 from = e.transform.position;
        // One frame's displacement gives the direction of travel; Same compares only directions,
        // not speed.
        Drive(Host.Dt);
        return e.transform.position - from;
    }

    private static void Same(Vector3 direction, Vector3 other)
    {
        Assert.True(Vector3.Distance(direction.normalized, other.normalized) < 1e-3f);
    }

    private static List<UbhBullet> Bullets(bool enemy)
    {
        // The pool can list bullets whose objects are already inactive, so those are filtered out
        // along with the other side's bullets.
        return UbhSingletonMonoBehavior<UbhObjectPool>.instance.GetActiveBullets().FindAll(b => b.gameObject.activeSelf && b.isEnemyBullet == enemy);
    }

    private static Animator Shake()
    {
        return (Animator)Kit.Get(Object.FindObjectOfType<CameraController>(), "aniCamera");
    }
}
