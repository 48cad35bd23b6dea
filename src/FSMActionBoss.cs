/*
 * Base action for boss states: Init stores the enemy, and subclasses override the empty enter,
 * update and exit hooks.
 */
using UnityEngine;

public class FSMActionBoss : MonoBehaviour 
{
    public EnemyController enemyController;

    public void Init(EnemyController enemy)
    {
        enemyController = enemy;
    }

    public virtual void OnEnter()
    {
    }

    public virtual void OnUpdate()
    {
    }

    public virtual void OnExit()
    {
    }
}
