/// <summary>
/// Boss action with no members of its own, so it behaves exactly like FSMActionBoss.
/// </summary>
public class RotateHeadAttackAction : FSMActionBoss
{
    
}
