// Stand-in for the Common.FSM library: a finite state machine of int-keyed states whose actions
// get OnEnter/OnUpdate/OnExit, with event-driven transitions between states.
using System.Collections.Generic;
using UnityEngine;

namespace Common.FSM
{
    public class FSM
    {
        private readonly string name;
        private readonly Dictionary<int, FSMState> stateMap = new Dictionary<int, FSMState>();

        public FSMState currentState;

        public FSM(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// A second state with the same id is refused: the first one is returned.
        /// </summary>
        public FSMState AddState(int id)
        {
            if (stateMap.ContainsKey(id))
            {
                Debug.LogError(string.Format("FSM {0} already contains state {1}", name, id));
                return stateMap[id];
            }

            FSMState state = new FSMState(id, this);
            stateMap[id] = state;
            return state;
        }

        public void Start(int stateId)
        {
            FSMState state;
            if (!stateMap.TryGetValue(stateId, out state))
            {
                Debug.LogError(string.Format("FSM {0} has no state {1}", name, stateId));
                return;
            }

            ChangeToState(state);
        }

        /// <summary>
        /// Runs OnUpdate of the current state's actions; stops early if one of them changes state.
        /// </summary>
        public void Update()
        {
            FSMState state = currentState;
            if (state == null)
            {
                return;
            }

            List<FSMAction> actions = state.GetActions();
            for (int i = 0; i < actions.Count && currentState == state; i++)
            {
                actions[i].OnUpdate();
            }
        }

        /// <summary>
        /// Exits the current state's actions, then enters the new state's actions. Re-entering the
        /// current state runs its OnExit and OnEnter again.
        /// </summary>
        public void ChangeToState(FSMState state)
        {
            if (state == null)
            {
                Debug.LogError(string.Format("FSM {0}: cannot change to a null state", name));
                return;
            }

            if (currentState != null)
            {
                List<FSMAction> exitActions = currentState.GetActions();
                for (int i = 0; i < exitActions.Count; i++)
                {
                    exitActions[i].OnExit();
                }
            }

            currentState = state;
            List<FSMAction> enterActions = state.GetActions();
            for (int i = 0; i < enterActions.Count && currentState == state; i++)
            {
                enterActions[i].OnEnter();
            }
        }

        /// <summary>
        /// Follows the current state's transition for eventId; an event without one is ignored.
        /// </summary>
        public void SendEvent(int eventId)
        {
            if (currentState == null)
            {
                Debug.LogWarning(string.Format("FSM {0} is not started; event {1} ignored", name, eventId));
                return;
            }

            FSMState destination = currentState.GetTransition(eventId);
            if (destination == null)
            {
                Debug.LogWarning(string.Format("FSM {0}: state {1} has no transition for event {2}", name, currentState.GetId(), eventId));
                return;
            }

            ChangeToState(destination);
        }
    }
}
