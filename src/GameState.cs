/// <summary>
/// Phases of a level; each value's integer is its FSM state id.
/// </summary>
public enum GameState
{
    Ready,
    InGame,
    Win,
    Lose
}
