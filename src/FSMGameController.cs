/*
 * Builds the game's FSM with one state per GameState value, using the enum's integer as the state
 * id, and starts it in Ready. ChangeState maps an enum value to its stored state, and any value
 * outside the four cases changes nothing.
 */
using Common.FSM;
using SkyForce;

/// <summary>
/// The game's states: Ready until the start tap, then InGame, ending in Win or Lose.
/// </summary>
public class FSMGameController
{
    public FSM GameFSM { get; private set; }

    /// <summary>
    /// Public so GameController can compare GameFSM.currentState against it to tell whether a run
    /// is in progress.
    /// </summary>
    public FSMState inGameState;
    private FSMState readyState;
    private FSMState winState;
    private FSMState loseState;

    public FSMGameController()
    {
        GameFSM = new FSM("game FSM");
        readyState = GameFSM.AddState((int)GameState.Ready);
        inGameState = GameFSM.AddState((int)GameState.InGame);
        winState = GameFSM.AddState((int)GameState.Win);
        loseState = GameFSM.AddState((int)GameState.Lose);
        GameFSM.Start((int)GameState.Ready);
    }

    public void ChangeState(GameState state)
    {
        switch (state)
        {
            case GameState.Ready:
                GameFSM.ChangeToState(readyState);
                break;
            case GameState.InGame:
                GameFSM.ChangeToState(inGameState);
                break;
            case GameState.Win:
                GameFSM.ChangeToState(winState);
                break;
            case GameState.Lose:
                GameFSM.ChangeToState(loseState);
                break;
        }
    }
}
