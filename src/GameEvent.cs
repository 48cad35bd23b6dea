/// <summary>
/// Base of the events sent through EventManager; listeners subscribe by the event's type.
/// </summary>
public class GameEvent
{
}
