/// <summary>
/// BigBoss1's FSM states; its actions send them as int events.
/// </summary>
public enum BigBoss1State
{
    StartMove,
    SpawnEnemy,
    MoveAI,
    Finish
}
