/*
 * Plays whole levels, and menu-to-level runs, through Host and Play to check waves, winning and
 * losing, saved progress and background scenery. Scroll turns the island container's downward
 * travel into a scroll distance, and wave start times are compared against it. State reads the
 * game state from the state machine. Most facts tap TapToStart and then wait on log lines from
 * Play.Lines or on object state, with Play.Until giving up after a time limit.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// ListIsland moves down as the map scrolls, so its negated y is the distance scrolled since
    /// the level began.
    /// </summary>
    static float Scroll() => -GameObject.Find("ListIsland").transform.position.y;
    static GameState State(GameController g) => (GameState)g.fsmController.GameFSM.currentState.GetId();

    [Fact]
    public void Level1IsPlayedFromTheStartButtonToItsWin()
    {
        Play.Start("GamePlay");
        GameController g = GameController.Instance;
        Assert.True(Host.Tap("TapToStart"));
        // A short run lets the start take effect before isActionIngame is checked.
        Host.Run(0.1f);
        Assert.True(g.isActionIngame);
        Assert.True(Play.Until(() => Play.Lines.Contains("UIWin shown"), 60));
        Assert.Contains("game state: Win", Play.Lines);
        Assert.Contains(Play.Lines, l => l.StartsWith("items taken"));
        // Level 1 has five waves, and the win leaves the wave counter at 5.
        Assert.Equal(5, g.mapController.GetWaveCurrent());
        Assert.False(g.isActionIngame);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WinningALevelFromTheMapRecordsItsStarsCoinsAndTheNextLevel()
    {
        Play.Start("Main Menu");
        Host.Tap("BtnCampaign");
        Host.Tap("BtnLevel1");
        Host.Command("load GamePlay");
        GameController g = GameController.Instance;
        Host.Tap("TapToStart");
        Assert.True(Play.Until(() => Play.Lines.Contains("UIWin shown"), 60));
        int coins = g.data.coin;
        Host.Command("load Main Menu");
        Host.Tap("BtnCampaign");
        PlayerDataManager p = Singleton<PlayerDataManager>.Instance;
        // Winning level 1 from the map must raise the level reached to 2 and record 3 Easy stars.
        // It must also move the run's coins into the profile.
        Assert.Equal((2, 3, coins), (p.GetLevelReached(), p.GetStarMode(1, TypeMode.Easy), Singleton<GameManager>.Instance.profileUser.GetCoin()));
        Assert.Contains("map levels: 2 of 20 unlocked, stars 1:x3", Play.Lines);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void KillsRowCountsOnlyTheEnemiesOfItsTotalAndReplayingKeepsTheLevelReached()
    {
        Play.Start("Main Menu");
        Host.Tap("BtnTestUnlock");
        // The unlock has already raised the level reached to 11, so replaying level 2 must not
        // lower it.
        PlayerPrefs.SetInt("CurrentLevelSelect", 2);
        Host.Command("load GamePlay");
        GameController g = GameController.Instance;
        Host.Tap("TapToStart");
        Assert.True(Play.Until(() => Play.Lines.Contains("game state: Win"), 160));
        // More enemies die than the level's totals, because spawns outside those totals are killed
        // too.
        Assert.True(g.data.numEnemyDie > g.data.TotalEnemy + g.data.TotalStation);
        // The kills row is capped at the total, 8 of 8, and is logged after the last boss line.
        Assert.True(Play.Lines.IndexOf("mission 1: 8/8") > Play.Lines.FindLastIndex(l => l.StartsWith("bosses: BigBoss1")));
        PlayerDataManager p = Singleton<PlayerDataManager>.Instance;
        Assert.Equal((11, 3), (p.GetLevelReached(), p.GetStarMode(2, TypeMode.Easy)));
    }

    [Fact]
    public void LeavingMidRunAppliesNoItemStillFlying()
    {
        Play.Start("GamePlay");
        Host.Tap("TapToStart");
        Host.Run(2.6f);
        // Items are still flying when the level is left, and loading the menu with them must raise
        // no exception.
        Assert.NotEmpty(Object.FindObjectsOfType<BaseItem>());
        Host.Command("load Main Menu");
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void LosingAtZeroHpShowsTheEndPanelAndReplayPlaysTheLevelAgain()
    {
        Play.Start("GamePlay");
        GameController g = GameController.Instance;
        Host.Tap("TapToStart");
        Host.Run(2);
        // 500 damage exceeds the ship's 200 hp, so the next frame moves the game to Lose.
        g.shipController.HP(500);
        Host.Run(Host.Dt);
        Assert.Equal(GameState.Lose, State(g));
        // A loss shows the same UIWin panel that a win does.
        Assert.Contains("UIWin shown", Play.Lines);
        Assert.True(g.mapController.isStopBG);
        Assert.True(Host.Tap("Replay"));
        // Replay reloads the scene, so a new GameController replaces the old one and g must be
        // fetched again.
        Assert.NotSame(g, GameController.Instance);
        g = GameController.Instance;
        Host.Run(Host.Dt);
        Assert.Equal((GameState.Ready, 200f), (State(g), g.shipController.hp));
        Assert.True(Host.Tap("TapToStart"));
        Assert.True(Play.Until(() => g.mapController.GetWaveCurrent() == 2, 10));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WavesStartInPosStartOrderAndCountTheirEnemies()
    {
        GameController g = Play.Level(1);
        MapController m = g.mapController;
        GameData d = g.data;
        // Level 1 counts 17 enemies and 1 station before any wave runs.
        Assert.Equal((17, 1), (d.TotalEnemy, d.TotalStation));
        List<PathData> w = g.levelController.listPath;
        // A posStart below the earlier wave's does not make wave 3 start early; it starts a frame
        // or two after wave 2.
        w[3].posStart = 12; // below wave 2's: it still waits for wave 2
        Host.Tap("TapToStart");
        List<float> at = new List<float>();
        // Each pass waits for the wave counter to pass the number recorded so far, then notes the
        // scroll at that moment. The loop stops after 5 waves or a timeout.
        while (at.Count < 5 && Play.Until(() => m.GetWaveCurrent() > at.Count, 30))
        {
            at.Add(Scroll());
            if (at.Count == 1)
            {
                // Right after the first wave starts, 4 enemies and 1 station have been counted.
                Assert.Equal((4, 1), (d.numEnemy, d.numStations));
            }
        }
        Assert.Equal(5, at.Count);
        foreach (int i in new[] { 0, 1, 2, 4 })
        {
            // Every other wave starts at most 0.05 units of scroll after its posStart.
            Assert.InRange(at[i] - w[i].posStart, 0f, 0.05f);
        }
        Assert.InRange(at[3] - at[2], 0.03f, 0.05f);
        Assert.True(m.isWaveEnd);
        Assert.Equal(18, d.numEnemy);
    }

    [Fact]
    public void PathWaveSpawnsAtItsFirstNodeOffsetApartWithItsWrapMode()
    {
        GameController g = Play.Level(2);
        PathData p = g.levelController.listPath[1];
        Host.Tap("TapToStart");
        Assert.True(Play.Until(() => g.mapController.GetWaveCurrent() == 2, 10));
        List<float> times = new List<float>();
        // Starting one below the current count lets the first loop pass pick up an enemy the wave
        // has already spawned.
        int n = g.data.numEnemy - 1;
        while (times.Count < 3 && Play.Until(() => g.data.numEnemy > n, 1))
        {
            n = g.data.numEnemy;
            times.Add(Time.time);
            EnemyController e = g.listEnemy.Last();
            Assert.True(Vector3.Distance(p.listPos[0], e.transform.position) < 0.1f);
            Assert.Equal(WrapMode.PingPong, Kit.Get(e.GetComponent<SplineAnimator>(), "wrapMode"));
        }
        Assert.Equal(3, times.Count);
        // Enemies of a path wave appear between 0.6 and 0.63 s apart.
        Assert.InRange(times[1] - times[0], 0.6f, 0.63f);
        Assert.InRange(times[2] - times[1], 0.6f, 0.63f);
    }

    [Fact]
    public void WinNeedsTheLastWaveSpawnedAndNoEnemyLeft()
    {
        GameController g = Play.Level(1);
        MapController m = g.mapController;
        Host.Tap("TapToStart");
        Assert.True(Play.Until(() => m.GetWaveCurrent() == 1, 5));
        // Clearing the enemies before the last wave spawns must not win, since more waves are
        // still to come.
        g.listEnemy.ToList().ForEach(e => g.RemoveEnemy(e, true));
        Host.Run(0.1f);
        Assert.Equal(GameState.InGame, State(g));
        Assert.True(Play.Until(() => m.isWaveEnd, 60));
        Host.Run(Host.Dt);
        // Once the last wave has spawned, the game stays InGame while its enemies remain.
        Assert.Equal(GameState.InGame, State(g));
        g.listEnemy.ToList().ForEach(e => g.RemoveEnemy(e, true));
        Host.Run(Host.Dt);
        Assert.Equal(GameState.Win, State(g));
    }

    [Fact]
    public void IslandsAppear15UnitsEarlyAndGoBackToTheirPoolsBelowTheScreen()
    {
        GameController g = Play.Level(1);
        Transform l = GameObject.Find("ListIsland").transform;
        Host.Tap("TapToStart");
        Assert.True(Play.Until(() => l.childCount == 3, 10));
        // The island appears about 15 units up, which is 11 scroll units before its own y of 26
        // reaches that height.
        Assert.InRange(l.GetChild(2).position.y, 14.9f, 15f); // its pos.y is 26
        GameObject first = l.GetChild(0).gameObject;
        Assert.True(Play.Until(() => !first.activeSelf, 15));
        // An island is parked 15 below the screen's bottom edge, then its pool hands the same
        // object out again.
        Assert.InRange(first.transform.position.y, -21.5f, -21.4f); // 15 below the bottom edge
        Assert.Same(first, g.poolController.isLand[0].New());
    }

    [Fact]
    public void Fire1MapsWrapTheirBackgroundTilesInsteadOfScrollingIslands()
    {
        GameController g = Play.Level(2);
        // Level 2 counts 8 enemies.
        Assert.Equal(8, g.data.TotalEnemy); // EnemyRocketK1 is left out
        List<GameObject> bg = (List<GameObject>)Kit.Get(g.mapController, "listBg");
        Assert.Equal(3, bg.Count);
        Transform t = bg[0].transform;
        Host.Tap("TapToStart");
        Assert.True(Play.Until(() => t.position.y > 0, 15));
        // The tile wraps by 3 tiles of 12.8 = 38.4, so from just below -19.2 it reappears just
        // below 19.2.
        Assert.InRange(t.position.y, 19.1f, 19.2f); // from below -19.2, up 3 tiles of 12.8
        Assert.Equal(0, GameObject.Find("ListIsland").transform.childCount);
    }

    [Fact]
    public void CloudsSnapToTheEdgesFallAndRecycleWhileZoneCloudLevelsHideThemAndTheSun()
    {
        // Cloud placement is drawn on the first frame, so the seed has to come before the scene
        // starts.
        Random.InitState(1); // the first frame draws where the clouds start
        Play.Start("GamePlay");
        CloundController c = Object.FindObjectOfType<CloundController>();
        Transform c0 = c.listClound[0], r = GameObject.Find("CloudRandom").transform;
        Assert.Equal(-3.9f, c0.localPosition.x, 3);
        Assert.Equal(3.9f, c.listClound[1].localPosition.x, 3);
        Host.Tap("TapToStart");
        List<float> placed = new List<float>();
        float y = c0.localPosition.y, wy = 0, x = r.localPosition.x;
        // The loop runs until the first cloud jumps upward, with a cap of 2000 frames. Each time
        // CloudRandom's x changes, it is noted as a fresh placement.
        for (int i = 0; i < 2000 && c0.localPosition.y <= y; i++)
        {
            y = c0.localPosition.y;
            wy = c0.position.y;
            Host.Run(Host.Dt);
            if (r.localPosition.x != x)
            {
                x = r.localPosition.x;
                placed.Add(Time.time);
                Assert.InRange(Mathf.Abs(x), 7f, 8.5f);
                Assert.InRange(r.localPosition.y, 15f, 25.5f);
            }
        }
        // A recycled cloud moves up 34 local units, from about 5 below the screen's bottom edge.
        Assert.Equal(y + 34, c0.localPosition.y, 3);
        Assert.InRange(wy, -11.42f, -11.4f); // 5 below the bottom edge
        // CloudRandom is placed again every 3 s.
        Assert.InRange(placed[1] - placed[0], 3f, 3.03f);
        Assert.NotNull(GameObject.Find("SunSight"));

        GameController g = Play.Level(2);
        Host.Run(Host.Dt);
        // Level 2's zone-cloud setup turns objCloud off, spawns ZoneCloud and has no cloud
        // controller or sun.
        Assert.False(g.mapController.objCloud.activeSelf);
        Assert.NotNull(GameObject.Find("ZoneCloud(Clone)"));
        Assert.Null(Object.FindObjectOfType<CloundController>());
        Assert.Null(GameObject.Find("SunSight"));
    }

    [Fact]
    public void StormsStartAfterPosXStartAndStopAfterPosXEndTheLastOneToo()
    {
        GameController g = Play.Level(1);
        SpawnStorm s = (SpawnStorm)Kit.Get(g.mapController, "spawnStorm");
        ParticleSystem p = ((GameObject)Kit.Get(s, "storm")).GetComponent<ParticleSystem>();
        Host.Tap("TapToStart");
        List<float> at = new List<float>();
        // The condition never returns true, so Until runs the full 16 s. Every time the storm
        // switches on or off, the scroll at that moment is recorded.
        Play.Until(() =>
        {
            if (p.isPlaying != (at.Count % 2 == 1))
            {
                at.Add(Scroll());
            }
            return false;
        }, 16);
        // The expected start and end positions, in order, come from entry 1 of the storm data.
        // Four flips mean two storms, with the last one ending as well.
        List<float> want = s.dataStorm.dataStorm[1].SelectMany(e => new[] { e.posXStart, e.posXEnd }).ToList();
        Assert.Equal(4, at.Count);
        for (int i = 0; i < 4; i++)
        {
            Assert.InRange(at[i] - want[i], 0f, 0.05f);
        }
    }

    [Fact]
    public void GlowCloudWrapsAtItsBottomAndStopsWithTheBackground()
    {
        GameController g = Play.Level(4);
        Transform t = GameObject.Find("Glow0").transform;
        // The glow scrolls before the tap and wraps from its bottom to a local y near 35.27.
        Assert.True(Play.Until(() => t.localPosition.y > 0, 40));
        Assert.InRange(t.localPosition.y, 35.26f, 35.28f);
        Host.Tap("TapToStart");
        Assert.True(Play.Until(() => g.mapController.isStopBG, 20));
        float y = t.localPosition.y;
        Host.Run(1);
        Assert.Equal(y, t.localPosition.y);
    }

    [Fact]
    public void StartBackgroundFallsAndHalloweenLightBlinksOnlyInGame()
    {
        GameController g = Play.Level(1);
        Transform bg = GameObject.Find("BgStart").transform;
        Host.Run(1);
        // The start background stays put until the game starts, then falls about 1.5 units in the
        // first second.
        Assert.Equal(0f, bg.position.y);
        Host.Tap("TapToStart");
        Host.Run(1);
        Assert.InRange(bg.position.y, -1.56f, -1.49f);
        List<float> at = new List<float>();
        Assert.True(Play.Until(() =>
        {
            if ((GameObject.Find("Light") != null) != (at.Count % 2 == 1))
            {
                at.Add(Time.time);
            }
            return at.Count == 4;
        }, 10));
        // The light stays on for about 1 s in each 3 s cycle.
        Assert.InRange(at[1] - at[0], 0.98f, 1.03f);
        Assert.InRange(at[2] - at[0], 3f, 3.03f);
        g.shipController.hp = 0;
        // Once ship hp is 0, the light never comes back within 5 s.
        Assert.False(Play.Until(() => GameObject.Find("Light") != null, 5));
    }

    [Fact]
    public void EndlessRoundsResetWavesAndIslandsAndSwapIslandPoolsOnANewZone()
    {
        Play.Start("Main Menu");
        Host.Tap("BtnTestUnlock");
        Host.Tap("BtnCampaign");
        Assert.True(Host.Tap("BtnEndless"));
        PlayerPrefs.SetInt("CurrentLevelSelect", 1);
        Random.InitState(1);
        Host.Command("load GamePlay");
        GameController g = GameController.Instance;
        MapController m = g.mapController;
        PoolController pool = g.poolController;
        Transform l = GameObject.Find("ListIsland").transform;
        Host.Tap("TapToStart");
        Assert.True(Play.Until(() => m.isWaveEnd, 60));
        Assert.True(Play.Until(() => m.GetWaveCurrent() == 0, 60));
        // A new endless round resets the wave counter to 0, the scroll to 0 and isWaveEnd to
        // false, with 34 enemies counted.
        Assert.Equal((GameState.InGame, false, 0f, 34), (State(g), m.isWaveEnd, Scroll(), g.data.TotalEnemy));
        Assert.Equal(4, l.childCount);
        Assert.All(l.Cast<Transform>(), i => Assert.False(i.gameObject.activeSelf));
        Host.Run(0.1f);
        // After 0.1 s two islands are active and the container still holds 4, so islands come from
        // the pools instead of new ones being made.
        Assert.Equal(2, l.Cast<Transform>().Count(i => i.gameObject.activeSelf));
        Assert.Equal(4, l.childCount); // taken from the pools

        // Setting zoneBefore to 0 makes the next round treat the zone as changed.
        Kit.Set(m, "zoneBefore", 0); // as if the zone had changed from zone 0 to 1
        Assert.True(Play.Until(() => m.isWaveEnd, 90));
        Assert.True(Play.Until(() => m.GetWaveCurrent() == 0, 90));
        int parked = 0;
        // Islands are handed out by New from each pool of the old zone for as long as
        // IsStackPoolNull returns true, and each must be inactive. The new zone's two pools must
        // report false.
        foreach (ObjectPooling<GameObject> p in pool.tmpDictIsland[0])
        {
            for (; p.IsStackPoolNull(); parked++)
            {
                Assert.False(p.New().activeSelf);
            }
        }
        Assert.Equal(4, parked);
        Assert.False(pool.isLand[0].IsStackPoolNull() || pool.isLand[1].IsStackPoolNull());
    }
}
