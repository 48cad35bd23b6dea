// Stand-in for the Common.FSM library: one state, its actions and its event transitions.
using System.Collections.Generic;
using UnityEngine;

namespace Common.FSM
{
    public class FSMState
    {
        private readonly int id;
        private readonly FSM owner;
        private readonly Dictionary<int, FSMState> transitionMap = new Dictionary<int, FSMState>();
        private readonly List<FSMAction> actions = new List<FSMAction>();

        public FSMState(int id, FSM owner)
        {
            this.id = id;
            this.owner = owner;
        }

        public int GetId()
        {
            return id;
        }

        public FSM GetOwner()
        {
            return owner;
        }

        public void AddAction(FSMAction action)
        {
            if (!actions.Contains(action))
            {
                actions.Add(action);
            }
        }

        public List<FSMAction> GetActions()
        {
            return actions;
        }

        /// <summary>
        /// The first transition for an event id wins; duplicates are logged and ignored.
        /// </summary>
        public void AddTransition(int eventId, FSMState destination)
        {
            if (transitionMap.ContainsKey(eventId))
            {
                Debug.LogError(string.Format("state {0} already contains transition for {1}", id, eventId));
                return;
            }

            transitionMap[eventId] = destination;
        }

        /// <summary>
        /// Returns null when the event has no transition from this state.
        /// </summary>
        public FSMState GetTransition(int eventId)
        {
            FSMState destination;
            return transitionMap.TryGetValue(eventId, out destination) ? destination : null;
        }

        public void SendEvent(int eventId)
        {
            owner.SendEvent(eventId);
        }
    }
}
