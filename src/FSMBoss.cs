using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Component state machine of a boss. Its states are FSMStateBoss components, and a state's id is
/// its index in listState (filled in the inspector, or else the FSMStateBoss components on this
/// object, in order). The current state's actions get OnEnter, OnUpdate (UpdateState) and OnExit.
/// </summary>
public class FSMBoss : MonoBehaviour
{
    [SerializeField] private List<FSMStateBoss> listState = new List<FSMStateBoss>();

    private FSMStateBoss currentState;

    public void Init(EnemyController enemy)
    {
        if (listState == null || listState.Count == 0)
        {
            listState = new List<FSMStateBoss>(GetComponents<FSMStateBoss>());
        }
        for (int i = 0; i < listState.Count; i++)
        {
            listState[i].Init(enemy);
        }
        currentState = null;
    }

    /// <summary>
    /// Enters state id without exiting the state that was current (the machine starts afresh).
    /// </summary>
    public void StartState(int id)
    {
        EnterState(listState[id]);
    }

    public void UpdateState()
    {
        FSMStateBoss state = currentState;
        if (state == null)
        {
            return;
        }
        List<FSMActionBoss> actions = state.GetActions();
        // An action that changes state stops the rest of the old state's updates.
        for (int i = 0; i < actions.Count && currentState == state; i++)
        {
            actions[i].OnUpdate();
        }
    }

    public void ChangeToStateId(int id)
    {
        ChangeToState(listState[id]);
    }

    /// <summary>
    /// Follows the current state's transition for eventId; an event without one is ignored.
    /// </summary>
    public void SendEvent(int eventId)
    {
        if (currentState == null)
        {
            return;
        }
        FSMStateBoss destination = currentState.GetTransition(eventId);
        if (destination != null)
        {
            ChangeToState(destination);
        }
    }

    private void ChangeToState(FSMStateBoss state)
    {
        if (currentState != null)
        {
            List<FSMActionBoss> exitActions = currentState.GetActions();
            for (int i = 0; i < exitActions.Count; i++)
            {
                exitActions[i].OnExit();
            }
        }
        EnterState(state);
    }

    private void EnterState(FSMStateBoss state)
    {
        currentState = state;
        List<FSMActionBoss> actions = state.GetActions();
        for (int i = 0; i < actions.Count && currentState == state; i++)
        {
            actions[i].OnEnter();
        }
    }
}
