/*
 * Plays the GamePlay scene through the host and checks the ship's bullets, item drops and pickups,
 * the bomb skill, the combo display and the mission HUD. Some tests tap TapToStart and let the
 * level run, waiting with Play.Until for printed lines. Others place bullets, enemies and items by
 * hand, step frames with Host.Run, and compare positions, counts and fields. Bullets are read back
 * from the UbhObjectPool's active list, and private fields are read by name through Kit.Get. The
 * one-frame item moves of 0.1 at 5 per second correspond to a 0.02 s frame.
 */
using System.Collections.Generic;
using System.Linq;
using SkyForce;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// Lists only bullets currently out of the pool; released ones drop out of this list.
    /// </summary>
    private static List<UbhBullet> Live() => UbhSingletonMonoBehavior<UbhObjectPool>.instance.GetActiveBullets().ToList();
    /// <summary>
    /// Burst bullets carry the AERightBullet tag. Both the AE3 burst and WaveAE3Special produce
    /// them in these tests.
    /// </summary>
    private static List<UbhBullet> Burst() => Live().Where(b => b.tag == "AERightBullet").ToList();
    private static WaveAEShot Gun(string name) => GameObject.Find(name).GetComponent<WaveAEShot>();

    private static GameController Started()
    {
        Play.Start("GamePlay");
        Host.Tap("TapToStart");
        return GameController.Instance;
    }

    /// <summary>
    /// Spawns an E2 enemy from the pool at the given point and initialises it with null, so tests
    /// can place targets exactly.
    /// </summary>
    private static EnemyController Enemy(GameController game, float x, float y)
    {
        EnemyController e = game.poolController.SpawnEnemy(TypeEnemy.E2, new Vector3(x, y, 0)).GetComponent<EnemyController>();
        e.InitInfor(null);
        return e;
    }

    [Fact]
    public void TheShipFiresHomingAE2AndBurstingAE3Bullets()
    {
        Started();
        // Passes once some AE2 bullet has its isTarget field set and some burst bullet exists,
        // within 4 s.
        Assert.True(Play.Until(() => Live().OfType<AE2Bullet>().Any(b => (bool)Kit.Get(b, "isTarget")) && Burst().Count > 0, 4));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AE2SteersToTheColliderOffsetThenFliesStraightWhenTheTargetIsLostOrNeverValid()
    {
        Play.Start("GamePlay");
        GameController game = GameController.Instance;
        EnemyController e = Enemy(game, 2, 2);
        // The collider offset moves the aim point to (2, 3), one unit above the enemy. The first
        // frame must turn the bullet toward that point, not the enemy's centre.
        e.col.offset = new Vector2(0, 1);
        game.listEnemy.Add(e);
        Gun("GunAE2").Shot();
        AE2Bullet b = Live().OfType<AE2Bullet>().Single();
        Vector3 dir = (new Vector3(2, 3, 0) - b.transform.position).normalized;
        Host.Run(Host.Dt);
        Assert.True((b.transform.up - dir).magnitude < 0.01f);
        // With the collider off and the enemy moved away, the bullet keeps its last heading
        // instead of turning to the new place.
        e.col.enabled = false;
        e.transform.position = new Vector3(-2, 2, 0);
        Vector3 p = b.transform.position;
        Host.Run(0.1f);
        Assert.True(((b.transform.position - p).normalized - dir).magnitude < 0.01f);

        e.col.enabled = true;
        e.transform.position = new Vector3(2, 8, 0); // above the top: never valid
        Gun("GunAE2").Shot();
        b = Live().OfType<AE2Bullet>().Last();
        p = b.transform.position;
        Host.Run(0.1f);
        // A target that is never valid leaves the bullet flying straight up: x is unchanged and y
        // rises more than 0.5 in 0.1 s.
        Assert.Equal(p.x, b.transform.position.x, 0.001f);
        Assert.True(b.transform.position.y > p.y + 0.5f);
    }

    [Fact]
    public void AE3BurstsAfterItsTimeOrAtOnceOnAHitThenGoesBackToThePool()
    {
        Play.Start("GamePlay");
        GameController game = GameController.Instance;
        Gun("GunAE3").Shot();
        AE3Bullet b = Live().OfType<AE3Bullet>().Single();
        // Zero speed keeps the bullet in place, so only its timer ends it, between 1.4 and 1.6 s.
        b.m_speed = 0;
        Host.Run(1.4f);
        Assert.True(b.gameObject.activeSelf);
        Assert.Empty(Burst());
        Host.Run(0.2f);
        Assert.False(b.gameObject.activeSelf);
        // The timed burst gives four bullets, each carrying the ship's damage.
        Assert.Equal(4, Burst().Count);
        Assert.All(Burst(), s => Assert.Equal(game.shipController.Damage, s.atk));

        // An enemy placed in the path makes the next shot burst on contact, in under 0.8 s rather
        // than at the timed burst.
        EnemyController e = Enemy(game, 0.6f, -1);
        float start = Time.time;
        Gun("GunAE3").Shot();
        Assert.True(Play.Until(() => !b.gameObject.activeSelf, 1.2f));
        Assert.True(Time.time - start < 0.8f);
        Assert.True(e.hp <= e.hpMax - game.shipController.Damage);
        // At least one burst bullet appears within 0.6 of the hit point.
        Assert.Contains(Burst(), s => (s.transform.position - new Vector3(0.6f, -1, 0)).magnitude < 0.6f);
    }

    [Fact]
    public void WaveAE3SpecialFiresRowsOfWaysCentredForOddAndEvenCounts()
    {
        Play.Start("GamePlay");
        WaveAE3Special w = GameObject.Find("GunAE3").GetComponent<WaveAE3Special>();
        // Three ways 20 degrees apart about 0 give -20, 0 and 20. Six bullets at three ways make
        // two rows.
        w.m_centerAngle = 0;
        w.m_betweenAngle = 20;
        w.m_wayNum = 3;
        w.m_bulletNum = 6;
        w.Shot();
        Assert.Equal(new[] { -20, 0, 20 }, Angles());
        // The first row fires with Shot. The second has not appeared after 0.06 s but has after
        // 0.12 s.
        Host.Run(0.06f);
        Assert.Equal(3, Burst().Count);
        Host.Run(0.06f);
        Assert.Equal(6, Burst().Count);
        // Releases the first volley so the next Angles call sees only the even case.
        Burst().ForEach(s => UbhSingletonMonoBehavior<UbhObjectPool>.instance.ReleaseBullet(s));
        w.m_wayNum = 4;
        w.m_bulletNum = 4;
        w.Shot();
        // With an even way count the ways sit half a step off centre, at ±10 and ±30.
        Assert.Equal(new[] { -30, -10, 10, 30 }, Angles());
    }

    /// <summary>
    /// Z angles above 180 are made negative, for example 340 becomes -20, then rounded and sorted
    /// to compare with the expected list.
    /// </summary>
    private static int[] Angles() => Burst().Select(s => s.transform.rotation.eulerAngles.z).Select(z => (int)System.Math.Round(z > 180 ? z - 360 : z)).OrderBy(a => a).ToArray();

    [Fact]
    public void EnemiesDropItemsThatTheShipPicksUp()
    {
        Started();
        // Lets the level run until a pumpkin is counted, then checks that the log also names a
        // coin and a health pickup.
        Assert.True(Play.Until(() => Play.Lines.Contains("pumpkins: 1"), 30));
        Assert.Contains(Play.Lines, l => l.StartsWith("items taken") && l.EndsWith("(Coin)"));
        Assert.Contains(Play.Lines, l => l.StartsWith("items taken") && l.EndsWith("(Health)"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AnItemPopsDriftsFollowsTheShipTwiceAsFastUnderAMagnetAndFallingOffGivesNothing()
    {
        GameController game = Started();
        Transform ship = game.shipController.transform;
        game.itemController.SpawnItem(new List<ItemDrop> { new ItemDrop { typeItem = TypeItem.Pumpkin, number = 1 } }, new Vector3(2, 3, 0));
        BaseItem item = Object.FindObjectOfType<PumpkinItem>();
        // A dropped item starts at scale 0.2. Within 0.44 s it reaches full size and settles
        // within about 0.6 of the spawn point.
        Assert.Equal(0.2f, item.transform.localScale.x);
        Host.Run(0.44f);
        Vector3 p = item.transform.position;
        Assert.True(item.transform.localScale.x >= 1 && p.x > 1.4f && p.x < 2.6f && p.y > 1.9f && p.y < 2.6f);
        Host.Run(0.5f);
        // It then drifts straight down at 1 per second: 0.5 in 0.5 s, with x unchanged.
        Assert.Equal(p.y - 0.5f, item.transform.position.y, 0.01f);
        Assert.Equal(p.x, item.transform.position.x, 0.001f);

        // distanceMax 4 is squared: 1.9 away follows at 5/s, 2.5 away drifts down
        item.transform.position = ship.position + new Vector3(1.9f, 0, 0);
        // From 1.9 away, one frame moves it to 1.8.
        Host.Run(Host.Dt);
        Assert.Equal(1.8f, item.transform.position.x - ship.position.x, 0.001f);
        item.transform.position = ship.position + new Vector3(2.5f, 0, 0);
        Host.Run(Host.Dt);
        // At 2.5 away it is out of range, and its x offset does not change.
        Assert.Equal(2.5f, item.transform.position.x - ship.position.x, 0.001f);
        // The magnet reaches the item at 2.5 and doubles the follow speed, so it moves 0.2 in one
        // frame.
        game.itemController.ActiveMagnetItem(game.shipController);
        Host.Run(Host.Dt);
        Assert.Equal(2.3f, item.transform.position.x - ship.position.x, 0.001f);

        // Below the bottom edge the item is switched off without a pickup, so the pumpkin count
        // stays 0.
        item.transform.position = new Vector3(3, -6.39f, 0);
        Host.Run(Host.Dt);
        Assert.False(item.gameObject.activeSelf);
        Assert.Equal("0", game.uiController.topUIPanel.txtPumpkin.text);
    }

    [Fact]
    public void EachPickupAppliesItsEffectScoresShowsATextAndIsLoggedInPvp()
    {
        GameController game = Started();
        ShipController ship = game.shipController;
        TopUIPanel top = game.uiController.topUIPanel;
        WaveAEShot gun = (WaveAEShot)Kit.Get(ship, "gun");
        // Pvp mode logs each pickup with its id and play time.
        Singleton<GameManager>.Instance.profileUser.SetCurrentGameModeSelect(GameMode.Pvp1vs1);
        ship.hp = 100;
        game.data.pvpTimePlay = 12.3256f; // 12.3456 after the pickup frame
        // One drop of every item type lands on the ship, so a single frame picks them all up.
        game.itemController.SpawnItem(System.Enum.GetValues(typeof(TypeItem)).Cast<TypeItem>().Select(t => new ItemDrop { typeItem = t, number = 1 }).ToList(), ship.transform.position);
        Host.Run(Host.Dt);
        Assert.Equal(1, game.data.coin);
        // Health adds 60 to 100, and the other pickups raise the bullet count, pickup range,
        // shield and damage.
        Assert.Equal(160, ship.hp);
        Assert.Equal(4, gun.m_bulletNum);
        Assert.Equal(9, game.data.distanceMax);
        Assert.True(((GameObject)Kit.Get(ship, "objShield")).activeSelf);
        Assert.Equal(20, ship.Damage);
        Assert.Equal("1", top.txtPumpkin.text);
        Assert.Equal("360", top.txtScore.text); // listScoreItem, box device not scored
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, game.dataLevelComplete.eItem.Select(e => e.i).OrderBy(i => i));
        // Pickup times are kept to two decimals, so 12.3456 becomes 12.35.
        Assert.All(game.dataLevelComplete.eItem, e => Assert.Equal(12.35f, e.t));
        Assert.Equal(8, Object.FindObjectsOfType<DestroyTextItem>().Length);

        // After 0.62 s the only text left is the box device's. It reaches the top bar's box icon
        // by 1.52 s, when the icon turns on and the text goes off.
        Host.Run(0.62f);
        DestroyTextItem box = Object.FindObjectsOfType<DestroyTextItem>().Single();
        Assert.Equal(TypeItem.BoxDevice, box.itemType);
        Assert.True(game.poolController.textItems[(int)TypeItem.Coin].IsStackPoolNull());
        Assert.False(top.objBoxDevice.activeSelf);
        Host.Run(0.9f);
        Assert.False(box.gameObject.activeSelf);
        Assert.True(top.objBoxDevice.activeSelf);
        Assert.Equal(top.objBoxDevice.transform.position, box.transform.position);
    }

    [Fact]
    public void TheBombButtonLaunchesBombsThatLeaveAboveTheTop()
    {
        Started();
        // One tap launches five bombs. The printed count falls to 0 as they leave, and the camera
        // shakes while they fly.
        Assert.True(Host.Tap("Bomb"));
        Assert.Contains("bombs: 5", Play.Lines);
        Assert.True(Play.Until(() => Play.Lines.Contains("bombs: 0"), 5));
        Assert.Contains("camera shaken", Play.Lines);
    }

    [Fact]
    public void BombsHurtTheEnemiesInTheirPath()
    {
        GameController game = Started();
        // Bombs pass over both enemies. The weak one dies, and the strong one loses exactly 50 of
        // its 1000.
        EnemyController weak = Enemy(game, -3f, -2.5f), strong = Enemy(game, 3f, -2.5f);
        strong.hp = 1000;
        Assert.True(Host.Tap("Bomb"));
        Host.Run(2f);
        Assert.True(weak.isDie);
        Assert.Equal(950, strong.hp);
    }

    [Fact]
    public void BombsAreSpacedGlideWaitFlyUpAndShakeTheCameraEvery06Seconds()
    {
        GameController game = Started();
        game.skillBombController.InstanceBomb();
        List<ElementBomb> bombs = ((List<ElementBomb>)Kit.Get(game.skillBombController, "listElementBomb")).ToList();
        // Five bombs are spread 1.5 apart outward from the centre, alternating sides, all starting
        // at y -7.4.
        Assert.Equal(new[] { 0f, 1.5f, 3f, -1.5f, -3f }, bombs.Select(b => b.transform.position.x));
        Assert.All(bombs, b => Assert.Equal(-7.4f, b.transform.position.y, 3));
        ElementBomb far = bombs[2]; // delay 0.2
        Animator cam = Camera.main.GetComponent<Animator>();
        List<float> shakes = new List<float>();
        float y = 0, arrived = 0, rose = 0;
        for (float t = 0; t < 5; t += Host.Dt)
        {
            Host.Run(Host.Dt);
            // The shake trigger is reset after each reading so every shake is counted once.
            if (cam.IsTriggerSet(Helper.shaking))
            {
                shakes.Add(Time.time);
                cam.ResetTrigger(Helper.shaking);
            }
            // Records when the far bomb reaches its second point and its height there, then when
            // it first moves up again.
            if (arrived == 0 && (bool)Kit.Get(far, "isMoveP2"))
            {
                arrived = Time.time;
                y = far.transform.position.y;
            }
            else if (arrived > 0 && rose == 0 && far.transform.position.y > y)
            {
                rose = Time.time;
            }
        }
        // It stops near y -5 and waits its delay before rising.
        Assert.InRange(y, -5.1f, -4.89f);
        Assert.InRange(rose - arrived, 0.17f, 0.23f); // waits its 0.2 s delay again
        Assert.Empty((List<ElementBomb>)Kit.Get(game.skillBombController, "listElementBomb"));
        Assert.All(bombs, b => Assert.False(b.gameObject.activeSelf));
        // Across 5 s there are 3 to 6 shakes, each about 0.6 s after the last.
        Assert.InRange(shakes.Count, 3, 6);
        for (int i = 1; i < shakes.Count; i++)
        {
            Assert.InRange(shakes[i] - shakes[i - 1], 0.55f, 0.65f);
        }
    }

    [Fact]
    public void KillsInQuickSuccessionShowTheComboUntilTheRunEnds()
    {
        Started();
        // Seeding Unity's random generator makes the run repeatable, so the same kills build the
        // combo.
        Random.InitState(7);
        Assert.True(Play.Until(() => Play.Lines.Contains("combo: x5"), 30));
        Assert.True(GameObject.Find("ComboCool") != null);
        Assert.Contains("Cool", Singleton<SoundManager>.Instance.listPlayed);
        Assert.Equal("Combo!!", GameObject.Find("ComboText").GetComponent<UnityEngine.UI.Text>().text);
        Assert.True(Play.Until(() => Play.Lines.Contains("UIWin shown"), 60));
        int win = Play.Lines.IndexOf("game state: Win");
        // The last combo line before the win state is a count, and the first after it is "combo
        // hidden", so the display ends with the run.
        Assert.StartsWith("combo: x", Play.Lines.Take(win).Last(l => l.StartsWith("combo")));
        Assert.Equal("combo hidden", Play.Lines.Skip(win).First(l => l.StartsWith("combo")));
    }

    [Fact]
    public void TheMissionHudCountsKillsAndRepairedStations()
    {
        Started();
        // Within 10 s the HUD should show one of one station repaired and two of 17 enemies
        // killed.
        Assert.True(Play.Until(() => Play.Lines.Contains("mission 2: 1/1") && Play.Lines.Contains("mission 1: 2/17"), 10));
    }

    [Fact]
    public void MissionRowsFollowTheZone()
    {
        Play.Start("GamePlay");
        UIMissionIngame m = GameController.Instance.uiMissionIngame;
        ElementUIMissionIngame kills = m.elementUIMissionIngame1, stations = m.elementUIMissionIngame2;
        for (int i = 0; i < 60; i++)
        {
            m.ShowMission(TypeUIMission.Complete_Level_In_1_minute, 75);
        }
        // A kill count of 18 leaves the row hidden. A count of 3 shows 3/17, and 17 swaps in the
        // complete background.
        m.ShowMission(TypeUIMission.Kill_All_Enemy, 18);
        Assert.False(kills.gameObject.activeSelf);
        m.ShowMission(TypeUIMission.Kill_All_Enemy, 3);
        Assert.Equal("3/17", kills.txtContend.text);
        m.ShowMission(TypeUIMission.Kill_All_Enemy, 17);
        Assert.Equal(m.bgComplete, kills.imgBG.sprite);
        m.ShowMission(TypeUIMission.Repair_All_BaseStation, 1);
        Assert.Equal("1/1", stations.txtContend.text);

        PlayerPrefs.SetInt("CurrentLevelSelect", 10); // zone 0: time limit
        // After Init at level 10, kill updates no longer show the row.
        m.Init();
        m.ShowMission(TypeUIMission.Kill_All_Enemy, 3);
        Assert.False(kills.gameObject.activeSelf);
        for (int i = 0; i < 45; i++)
        {
            m.ShowMission(TypeUIMission.Complete_Level_In_1_minute, 75);
        }
        Assert.False(kills.gameObject.activeSelf);
        // The row appears after 46 to 55 time updates, showing 75 as 01:15 in minutes and seconds.
        for (int i = 0; i < 10; i++)
        {
            m.ShowMission(TypeUIMission.Complete_Level_In_1_minute, 75);
        }
        Assert.Equal("01:15", kills.txtContend.text);
    }
}
