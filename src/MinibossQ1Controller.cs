using System.Collections.Generic;
using Common.FSM;
using UnityEngine;

/// <summary>
/// Miniboss with three hands. Its Common.FSM holds one state per hand attack (Hand1, Hand2, Hand3
/// AttackAction, ids 0 to 2); each attack asks for the next through ChangeState when its time is up.
/// listGuns[0] is a PartHand1 and listGuns[1] a PartHand2.
/// </summary>
public class MinibossQ1Controller : BattleShip
{
    public Animator animatorController;
    public float dmgHand3;
    public List<Transform> listTransPosShootHand3;

    private FSM fsm;
    private List<FSMState> listState;

    /// <summary>
    /// The FSM is built here, once dmgHand3 is known (Hand3AttackAction reads it in Init), and
    /// starts with the first hand.
    /// </summary>
    public override void InitInfor(InfoWave infoWave)
    {
        base.InitInfor(infoWave);
        InitFSM();
        fsm.Start(0);
    }

    private void InitFSM()
    {
        fsm = new FSM("game FSM MinibossQ1");
        listState = new List<FSMState>();

        FSMState hand1State = fsm.AddState(0);
        Hand1AttackAction hand1Action = new Hand1AttackAction(hand1State);
        hand1State.AddAction(hand1Action);
        hand1Action.Init(this);
        listState.Add(hand1State);

        FSMState hand2State = fsm.AddState(1);
        Hand2AttackAction hand2Action = new Hand2AttackAction(hand2State);
        hand2State.AddAction(hand2Action);
        hand2Action.Init(this);
        listState.Add(hand2State);

        FSMState hand3State = fsm.AddState(2);
        Hand3AttackAction hand3Action = new Hand3AttackAction(hand3State);
        hand3State.AddAction(hand3Action);
        hand3Action.Init(this);
        listState.Add(hand3State);
    }

    public override void UpdateEnemy(Vector3 dir)
    {
        base.UpdateEnemy(dir);
        if (fsm != null && !isDie)
        {
            fsm.Update();
        }
    }

    /// <summary>
    /// Moves to one of the other two hand attacks, picked at random. A dead boss attacks no more.
    /// </summary>
    public void ChangeState()
    {
        if (isDie || fsm == null)
        {
            return;
        }
        int current = listState.IndexOf(fsm.currentState);
        int next = Random.Range(0, listState.Count - 1);
        if (current >= 0 && next >= current)
        {
            next++;
        }
        fsm.ChangeToState(listState[next]);
    }
}
