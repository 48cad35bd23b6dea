/*
 * A state as a component. It holds its serialized actions and a map from event id to next state,
 * and forwards events to its owning FSMBoss.
 */
using System.Collections.Generic;
using UnityEngine;

public class FSMStateBoss : MonoBehaviour
{
    private readonly int id;
    private readonly FSMBoss owner;
    private readonly Dictionary<int, FSMStateBoss> transitionMap = new Dictionary<int, FSMStateBoss>();
    [SerializeField]
    private List<FSMActionBoss> actions;
    private EnemyController enemyController;

    /// <summary>
    /// The constructor a component is made with, so the transition map exists.
    /// </summary>
    private FSMStateBoss()
    {
    }

    /// <summary>
    /// Starts with an empty action list instead of serialized ones.
    /// </summary>
    public FSMStateBoss(int id, FSMBoss owner)
    {
        this.id			    = id;
        this.owner			= owner;
        actions				= new List<FSMActionBoss>();
    }

    /// <summary>
    /// Hands the enemy to every action, and each action stores it for later use.
    /// </summary>
    public void Init(EnemyController enemy)
    {
        enemyController = enemy;
        for (int i = 0;i < actions.Count; i++)
        {
            actions[i].Init(enemy);
        }
    }

    /// <summary>
    /// Allows one destination per event id: a repeated id logs an error and keeps the first
    /// destination.
    /// </summary>
    public void AddTransition(int id, FSMStateBoss destinationState)
    {
        if (transitionMap.ContainsKey(id))
        {
            Debug.LogError(string.Format( "state {0} already contains transition for {1}", this.id, id ));
            return;
        }

        transitionMap[id] = destinationState;
    }

    /// <summary>
    /// Returns null when the event id has no transition.
    /// </summary>
    public FSMStateBoss GetTransition(int eventId)
    {
        if (transitionMap.ContainsKey(eventId))
        {
            return transitionMap[eventId];
        }

        return null;
    }

    public List<FSMActionBoss> GetActions()
    {
        return actions;
    }

    /// <summary>
    /// Uses the owner given to the constructor, otherwise an FSMBoss on the same object.
    /// </summary>
    public void SendEvent(int eventId)
    {
        (owner != null ? owner : GetComponent<FSMBoss>()).SendEvent(eventId);
    }

    internal int GetId()
    {
        return id;
    }
}
