/*
 * Builds the BigBoss1 state machine: four states, each with one action bound to the boss, linked
 * by transitions keyed by the same enum values that identify the states.
 */
using Common.FSM;
using SkyForce;
using UnityEngine;

public class FSMBigBoss1Controller
{
  public FSM GameFSM { get; private set; }

  private FSMState startMoveState;
  private BigBossStartAction startMoveAction;

  private FSMState spawnEnemyState;
  private BigBossSpawnEnemyAction spawnEnemyAction;

  private FSMState moveAIState;
  private BigBossMoveAIaction moveAIAction;

  private FSMState moveFinishState;
  private BigBossFinishAction moveFinishAction;

  public void InitFSM(BigBoss1Controller bigboss1)
  {
    GameFSM = new FSM("game FSM BigBoss1");

    startMoveState = GameFSM.AddState((int)BigBoss1State.StartMove);
    spawnEnemyState = GameFSM.AddState((int)BigBoss1State.SpawnEnemy);
    moveAIState     = GameFSM.AddState((int)BigBoss1State.MoveAI);
    moveFinishState = GameFSM.AddState((int)BigBoss1State.Finish);

    startMoveAction     = new BigBossStartAction(startMoveState);
    spawnEnemyAction    = new BigBossSpawnEnemyAction(spawnEnemyState);
    moveAIAction        = new BigBossMoveAIaction(moveAIState);
    moveFinishAction    = new BigBossFinishAction(moveFinishState);

    startMoveState.AddAction(startMoveAction);
    spawnEnemyState.AddAction(spawnEnemyAction);
    moveAIState.AddAction(moveAIAction);
    moveFinishState.AddAction(moveFinishAction);

    // Allowed moves: StartMove to SpawnEnemy, SpawnEnemy and MoveAI back and forth, and either of
    // those two to Finish. Nothing leaves Finish or returns to StartMove.
    startMoveState.AddTransition((int)BigBoss1State.SpawnEnemy, spawnEnemyState);
    spawnEnemyState.AddTransition((int)BigBoss1State.MoveAI, moveAIState);
    moveAIState.AddTransition((int)BigBoss1State.SpawnEnemy, spawnEnemyState);

    spawnEnemyState.AddTransition((int)BigBoss1State.Finish, moveFinishState);
    moveAIState.AddTransition((int)BigBoss1State.Finish, moveFinishState);


    // The actions receive the boss only after the whole graph is built.
    startMoveAction.Init(bigboss1);
    spawnEnemyAction.Init(bigboss1);
    moveAIAction.Init(bigboss1);
    moveFinishAction.Init(bigboss1);
  }

  /// <summary>
  /// Passes the state object that matches the given value straight to ChangeToState; any value
  /// outside the four cases does nothing.
  /// </summary>
  public void ChangeState(BigBoss1State newState)
  {
    switch (newState)
    {
      case BigBoss1State.StartMove:
        GameFSM.ChangeToState(startMoveState);
        break;
      case BigBoss1State.SpawnEnemy:
        GameFSM.ChangeToState(spawnEnemyState);
        break;
      case BigBoss1State.MoveAI:
        GameFSM.ChangeToState(moveAIState);
        break;
      case BigBoss1State.Finish:
        GameFSM.ChangeToState(moveFinishState);
        break;
    }
  }

}
