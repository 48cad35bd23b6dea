/*
 * Plays the boss level with a fixed random seed through the headless host and checks the three
 * bosses' state machines, hand and gun behaviour, hit-point sharing between a boss and its parts,
 * and death rewards. Boss<T> loads level 2, seeds Random, taps TapToStart and waits for an enemy
 * of type T to appear in GameController.Instance.listEnemy; Next<T> is the wait alone, so one test
 * can go on to the following boss in the same run. The State helpers turn a machine's current
 * state into a comparable id, and Add records only changes, so a list of samples reads as the
 * sequence of states entered. The three full-fight tests also assert that Engine.Exceptions stays
 * empty.
 */
using System.Collections.Generic;
using System.Linq;
using Common.FSM;
using UnityEngine;
using Xunit;
using static BigBoss1State;

public class BossTests
{
    /// <summary>Plays the boss level (seeded) until a T fights.</summary>
    private static T Boss<T>() where T : EnemyController
    {
        Play.Level(2);
        // Seeding after the level loads and before the tap fixes the random draws of the fight, so
        // the state sequences and counts asserted below repeat from run to run.
        Random.InitState(7);
        Host.Tap("TapToStart");
        return Next<T>();
    }

    private static T Next<T>() where T : EnemyController
    {
        T boss = null;
        // The lambda assigns boss as a side effect; if Play.Until gives up before such an enemy
        // exists, the assert fails the test instead of returning null.
        Assert.True(Play.Until(() => (boss = GameController.Instance.listEnemy.OfType<T>().FirstOrDefault()) != null, 60));
        return boss;
    }

    private static int State(FSMBoss fsm)
    {
        // The index of currentState within listState, read through Kit.Get; IndexOf gives -1 when
        // there is no current state yet, which later tests use as "not started".
        return ((List<FSMStateBoss>)Kit.Get(fsm, "listState")).IndexOf((FSMStateBoss)Kit.Get(fsm, "currentState"));
    }

    private static BigBoss1State State(BigBoss1Controller b)
    {
        // The GameFSM state id read as a BigBoss1State; the same numbers serve as event ids in the
        // transition test, which casts the enum back to int.
        return (BigBoss1State)b.fsmBigBoss1Controller.GameFSM.currentState.GetId();
    }

    /// <summary>
    /// Appends only when the value differs from the last entry, so samples 0, 0, 1, 1, 2, 1 give
    /// [0, 1, 2, 1]: repeated frames collapse but a return to an earlier state is kept.
    /// </summary>
    private static void Add<T>(List<T> seen, T now)
    {
        if (seen.Count == 0 || !seen[seen.Count - 1].Equals(now))
        {
            seen.Add(now);
        }
    }

    [Fact]
    public void MinibossQ1IsFoughtOnTheBossLevelUntilItDies()
    {
        MinibossQ1Controller q = Boss<MinibossQ1Controller>();
        FSM f = (FSM)Kit.Get(q, "fsm");
        Animator a = q.animatorController;
        Assert.Equal(0, f.currentState.GetId());
        Assert.True(a.GetBool("isGunShoot"));
        // State 0 opens with the shooting flag set and must hand over to another state within 5.1
        // s of play.
        Assert.True(Play.Until(() => f.currentState.GetId() != 0, 5.1f));
        // Whichever state comes next, only its own animator flag may be set: id 1 means
        // isGunRocket on and isGunShoot off, id 2 the reverse.
        Assert.Equal(f.currentState.GetId() == 1, a.GetBool("isGunRocket"));
        Assert.Equal(f.currentState.GetId() == 2, a.GetBool("isGunShoot"));
        HashSet<int> hands = new HashSet<int>();
        Assert.True(Play.Until(() =>
        {
            hands.Add(f.currentState.GetId());
            return q.isDie;
        }, 30));
        // Every state id seen during the whole fight is collected, and exactly three distinct ids
        // must occur before the boss dies.
        Assert.Equal(3, hands.Count);
        // A dead boss must also be removed from the list of live enemies.
        Assert.DoesNotContain(q, GameController.Instance.listEnemy);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Miniboss1Zone9IsFoughtOnTheBossLevelUntilItDies()
    {
        Miniboss1Zone9Controller z = Boss<Miniboss1Zone9Controller>();
        List<int> body = new List<int>(), small = new List<int>();
        float minX = 0, maxX = 0;
        // At most 2000 fixed steps; the loop stops on the step after which isDie is set, so the
        // last samples are from the frame before death.
        for (int i = 0; i < 2000 && !z.isDie; i++)
        {
            Add(body, State(z.fsmBodyBoss));
            Add(small, State(z.fsmGunSmallBoss));
            minX = Mathf.Min(minX, z.transform.position.x);
            maxX = Mathf.Max(maxX, z.transform.position.x);
            Host.Run(Host.Dt);
        }
        Assert.True(z.isDie);
        Assert.Equal(0, body[0]);
        // After the opening state 0, the next three body states are 1, 2 and 3 in some order, so
        // the ordering is sorted away before comparing.
        Assert.Equal(new[] { 1, 2, 3 }, body.Skip(1).Take(3).OrderBy(i => i));
        // -1: not started before the body's opening move ends.
        Assert.Equal(new[] { -1, 0, 1, 3 }, small.Take(4));
        // Both bounds start at 0 and only move outward, so the boss must swing to about x = -3 and
        // x = 3 but never past 3.01 on either side.
        Assert.InRange(minX, -3.01f, -2.6f);
        Assert.InRange(maxX, 2.6f, 3.01f);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BigBoss1IsFoughtOnTheBossLevelUntilItDies()
    {
        BigBoss1Controller b = Boss<BigBoss1Controller>();
        GameData d = GameController.Instance.data;
        var score = Object.FindObjectOfType<TopUIPanel>().txtScore;
        List<BigBoss1State> seen = new List<BigBoss1State>();
        int kills = 0, coins = 0, points = 0;
        bool laser = false;
        for (int i = 0; i < 4000 && !b.isDie; i++)
        {
            Add(seen, State(b));
            // The laser only needs to have been active on some frame, so the flag is or-ed rather
            // than overwritten.
            laser |= ((GameObject)Kit.Get(b, "objLazeGun")).activeSelf;
            // These are read before each step, so after the loop they hold the totals from just
            // before the killing step and the asserts below measure what the death alone added.
            kills = d.numEnemyDie;
            coins = d.coin;
            points = int.Parse(score.text);
            Host.Run(Host.Dt);
        }
        Assert.True(b.isDie);
        Assert.True(laser);
        Assert.Equal(new[] { StartMove, MoveAI, SpawnEnemy, MoveAI }, seen.Take(4));
        // Death adds exactly one kill, 100 coins and 2000 points to the score text.
        Assert.Equal(kills + 1, d.numEnemyDie);
        Assert.Equal(coins + 100, d.coin);
        Assert.Equal(points + 2000, int.Parse(score.text));
        DataExplosion e = b.dataExplosion;
        Assert.True(e.objExploDie.activeInHierarchy && ((GameObject)Kit.Get(b, "objBreak")).activeInHierarchy);
        // Assert.Equal compares through Vector3.Equals, which is exact, so the break effect must
        // sit at precisely the boss position, not merely within the == tolerance.
        Assert.Equal(b.transform.position, ((GameObject)Kit.Get(b, "objBreak")).transform.position);
        // The finish explosion must stay hidden at 0.96 s after death and show by 1.0 s.
        Host.Run(0.96f);
        Assert.False(e.objExploDieFinish.activeSelf);
        Host.Run(0.04f);
        Assert.True(e.objExploDieFinish.activeInHierarchy);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void MinibossQ1HandsFireTheirOwnWaysAndTakeTurns()
    {
        MinibossQ1Controller q = Boss<MinibossQ1Controller>();
        FSM f = (FSM)Kit.Get(q, "fsm");
        List<FSMState> states = (List<FSMState>)Kit.Get(q, "listState");
        Animator a = q.animatorController;
        // Subscribes to every wave of one hand's bullet controller and records Time.time at each
        // shot, so the returned list fills as the game runs.
        List<float> Fired(int gun)
        {
            List<float> at = new List<float>();
            foreach (UbhBaseShot w in ((MultiBulletController)q.listGuns[gun].bulletController).listWave)
            {
                w.m_shotFiredCallbackEvents.AddListener(() => at.Add(Time.time));
            }
            return at;
        }
        List<float> hand1 = Fired(0), hand2 = Fired(1);
        f.ChangeToState(states[1]);
        Assert.True(a.GetBool("isGunRocket") && !a.GetBool("isGunShoot"));
        // In state 1 the second hand fires three times within a second, each shot 0.29 to 0.33 s
        // after the previous one.
        Host.Run(1f);
        Assert.Equal(3, hand2.Count);
        Assert.InRange(hand2[1] - hand2[0], 0.29f, 0.33f);
        Assert.InRange(hand2[2] - hand2[1], 0.29f, 0.33f);
        f.ChangeToState(states[0]);
        // Every wave five times.
        Assert.Equal(15, hand1.Count(t => t == Time.time));

        f.ChangeToState(states[2]);
        Assert.True(a.GetBool("isGunShoot") && !a.GetBool("isGunRocket"));
        // Only pooled hand-3 bullets that are active now are the shots of this volley.
        List<BulletGunSmallMiniBossG1> shots = ((List<BulletGunSmallMiniBossG1>)Kit.Get(GameController.Instance.poolController, "listBulletHand3Q1"))
            .Where(x => x.gameObject.activeSelf).ToList();
        // Shots are compared in order with the hand-3 spawn points, so the nth bullet must start
        // at the nth point.
        Assert.Equal(q.listTransPosShootHand3.Select(t => t.position), shots.Select(x => x.transform.position));
        Assert.All(shots, x => Assert.Contains((float)Kit.Get(x, "speed"), new[] { 4f, 5f, 6f }));
        Assert.All(shots, x => Assert.Equal(q.dmgHand3, (float)Kit.Get(x, "dmg")));
        bool Shows(BulletGunSmallMiniBossG1 x, string type) => ((GameObject)Kit.Get(x, "objType" + type)).activeSelf;
        // Every shot in the volley shows the same C flag, and each shows exactly one of its C and
        // X looks.
        Assert.Single(shots.Select(x => Shows(x, "C")).Distinct());
        Assert.All(shots, x => Assert.NotEqual(Shows(x, "C"), Shows(x, "X")));

        // Twelve forced changes in a row never leave the machine in the state it was already in.
        for (int i = 0; i < 12; i++)
        {
            FSMState was = f.currentState;
            q.ChangeState();
            Assert.NotSame(was, f.currentState);
        }
    }

    [Fact]
    public void PartEnemyTakesItsShareOfTheParentHpAndGivesItBackOnDeath()
    {
        MinibossQ1Controller q = Boss<MinibossQ1Controller>();
        PartEnemy h1 = q.listGuns[0], h2 = q.listGuns[1];
        // Each hand gets 30 % of the boss's maximum hit points.
        Assert.Equal(0.3f * q.hpMax, h1.hpMax);
        float hp = q.hp;
        // A killing hit on a hand takes the hand's full share from the boss, drops the hand from
        // tmpListGuns and shrinks its arm to zero scale.
        h1.HP(h1.hpMax);
        Assert.Equal(hp - h1.hpMax, q.hp);
        Assert.Equal(new[] { h2 }, q.tmpListGuns);
        Assert.Equal(Vector3.zero, ((Transform)Kit.Get(h1, "transArm")).localScale);
        // A further hit on the dead hand must not take anything more from the boss.
        h1.HP(1f);
        Assert.Equal(hp - h1.hpMax, q.hp);
        // The boss collider stays off while a hand is alive and turns on once both are destroyed;
        // the hp check is to two decimal places.
        Assert.False(q.col.enabled);
        h2.HP(h2.hpMax);
        Assert.Equal(hp - 2 * h1.hpMax, q.hp, 2);
        Assert.True(q.col.enabled);
    }

    [Fact]
    public void BigBoss1GunRolesAndHullUnlocking()
    {
        BigBoss1Controller b = Boss<BigBoss1Controller>();
        List<PartEnemy> guns = b.listGuns;
        foreach (PartEnemy p in guns)
        {
            // Huge hit points keep the guns from dying to the ship's fire, and a 100 % chance
            // makes every gun except gun 0 fire whenever its turn comes.
            p.hp = 1e6f;
            p.shootPercent = 100;
        }
        guns[0].shootPercent = 0;
        bool Fired(int i) => ((Animator)Kit.Get(guns[i], "animatorGun")).IsTriggerSet(Helper.gun);
        Assert.False(guns[1].col.enabled);
        Assert.True(Play.Until(() => State(b) == MoveAI, 10));
        Assert.True(guns.All(p => p.col.enabled) && !guns[9].gameObject.activeSelf);
        // Wave 1 fires as the shooting starts; gun 0 never, by its 0 % chance.
        Assert.Equal("0111110000", string.Concat(guns.Select((p, i) => Fired(i) ? 1 : 0)));
        Host.Run(4f);
        Assert.True(Fired(6) && Fired(7) && !Fired(8));
        Vector3 aim = GameController.Instance.shipController.transform.position - guns[1].transform.position;
        // -up of gun 1 must point at the ship to within about 11.5 degrees, since acos(0.98) is
        // about 11.5 degrees.
        Assert.True(Vector3.Dot(-guns[1].transformEnemy.up, aim.normalized) > 0.98f);
        GameObject laze = (GameObject)Kit.Get(b, "objLazeGun");
        // The laser must switch on between 2.9 and 3.1 s later, be on 5 s after that and off 0.3 s
        // later, so it lasts at least 5 s and less than 5.5 s, after which the boss is back in
        // MoveAI.
        Host.Run(2.9f);
        Assert.False(laze.activeSelf);
        Host.Run(0.2f);
        Assert.True(laze.activeSelf && b.animatorBoss.GetBool(Helper.lazeShoot));
        Host.Run(5f);
        Assert.True(laze.activeSelf);
        Host.Run(0.3f);
        Assert.False(laze.activeSelf);
        Assert.Equal(MoveAI, State(b));

        float max = b.hpMax;
        // Destroying gun 8 reveals gun 9 between 0.96 and 1.0 s later.
        guns[8].HP(2e6f);
        Host.Run(0.96f);
        Assert.False(guns[9].gameObject.activeSelf);
        Host.Run(0.04f);
        Assert.True(guns[9].gameObject.activeSelf);
        GameController g = GameController.Instance;
        int spawned = g.data.numEnemy;
        Assert.True(Play.Until(() => State(b) == SpawnEnemy, 4.1f));
        Assert.True(Fired(9));
        List<EnemyController> landed = new List<EnemyController>();
        // Landing enemies are gathered with Union on every frame of the SpawnEnemy state, since
        // they may leave listEnemy before it ends.
        Assert.True(Play.Until(() =>
        {
            landed = landed.Union(g.listEnemy.Where(x => x.typeEnemy == TypeEnemy.EnemyLanding)).ToList();
            return State(b) == MoveAI;
        }, 3));
        // The spawn state adds exactly three enemies, each of which follows a spline whose name
        // begins with BigBoss1Path.
        Assert.Equal(spawned + 3, g.data.numEnemy);
        Assert.NotEmpty(landed);
        Assert.All(landed, x => Assert.StartsWith("BigBoss1Path", x.GetComponent<SplineAnimator>().spline.name));

        int[] rest = { 0, 1, 2, 3, 4, 5, 6, 7, 9 };
        for (int k = 0; k < rest.Length; k++)
        {
            // Gun 8 has already taken 6 % of the boss's maximum, so before the kth remaining gun
            // dies the boss holds max times (1 - 0.06 (k + 1)): 0.94 max for k = 0, 0.46 max for k
            // = 8; checked to one decimal place.
            Assert.Equal(max * (1 - 0.06f * (k + 1)), b.hp, 1);
            Assert.False(b.col.enabled);
            guns[rest[k]].HP(2e6f);
        }
        // After the last gun the boss is left at exactly 1 hp and its collider turns on.
        Assert.Equal(1f, b.hp);
        Assert.True(b.col.enabled);
        UbhObjectPool pool = UbhSingletonMonoBehavior<UbhObjectPool>.instance;
        Assert.Contains(pool.GetActiveBullets(), x => x.isEnemyBullet);
        // The killing hit on the boss must clear every enemy bullet from the pool.
        b.HP(1f);
        Assert.DoesNotContain(pool.GetActiveBullets(), x => x.isEnemyBullet);
    }

    [Fact]
    public void Miniboss1Zone9ShuffleBagRepeatsNoIdWithinARound()
    {
        Miniboss1Zone9Controller z = Boss<Miniboss1Zone9Controller>();
        List<int> ids = new List<int>();
        // Twelve forced picks form four rounds of three, and each round must hold the ids 1, 2 and
        // 3 once, in any order.
        for (int i = 0; i < 12; i++)
        {
            z.ChangeStateBodyAttack();
            ids.Add(State(z.fsmBodyBoss));
        }
        for (int r = 0; r < 12; r += 3)
        {
            Assert.Equal(new[] { 1, 2, 3 }, ids.Skip(r).Take(3).OrderBy(i => i));
        }
    }

    [Fact]
    public void GunSnackKeepsEachSmallGunAtItsOwnHeight()
    {
        Miniboss1Zone9Controller z = Boss<Miniboss1Zone9Controller>();
        Transform right = z.listGunSmalll[0].transform;
        // The two small guns start at different heights so that a gun which took the other one's
        // height would fail the y check.
        right.position = new Vector3(2f, 3f, 0f);
        z.listGunSmalll[1].transform.position = new Vector3(-2f, 0f, 0f);
        z.fsmGunSmallBoss.ChangeToStateId(1);
        Host.Run(2f);
        // After 2 s in state 1 the right gun has moved to the left half while keeping y within 0.1
        // of 3.
        Assert.InRange(right.position.x, -3f, 0f);
        Assert.InRange(right.position.y, 2.9f, 3.1f);
    }

    [Fact]
    public void BossStateMachinesFollowOnlyTheirTransitions()
    {
        FSMBoss small = Boss<Miniboss1Zone9Controller>().fsmGunSmallBoss;
        // An event sent before the machine has started changes nothing, so the index stays -1.
        small.SendEvent(1);
        Assert.Equal(-1, State(small));
        small.StartState(2);
        Assert.Equal(2, State(small));
        small.ChangeToStateId(1);
        // Event 3 is not a transition of state 1, so the machine stays there; adding transition 5
        // makes the next event move it to state 3.
        small.SendEvent(3);
        Assert.Equal(1, State(small));
        List<FSMStateBoss> states = (List<FSMStateBoss>)Kit.Get(small, "listState");
        states[1].AddTransition(5, states[3]);
        small.SendEvent(5);
        Assert.Equal(3, State(small));
        states[3].AddTransition(6, states[0]);
        states[3].SendEvent(6); // a state's event goes to the machine it is on
        Assert.Equal(0, State(small));

        BigBoss1Controller b = Next<BigBoss1Controller>();
        FSM f = b.fsmBigBoss1Controller.GameFSM;
        // Sends a BigBoss1State as an event id and returns the state the machine is in afterwards.
        BigBoss1State Send(BigBoss1State e)
        {
            f.SendEvent((int)e);
            return State(b);
        }
        // MoveAI is ignored during StartMove, MoveAI and SpawnEnemy then alternate, and once in
        // Finish the machine ignores MoveAI.
        Assert.Equal(StartMove, Send(MoveAI));
        Assert.Equal(SpawnEnemy, Send(SpawnEnemy));
        Assert.Equal(MoveAI, Send(MoveAI));
        Assert.Equal(SpawnEnemy, Send(SpawnEnemy));
        Assert.Equal(Finish, Send(Finish));
        Assert.Equal(Finish, Send(MoveAI));
    }
}
