/// <summary>
/// Raised by explosions; CameraController answers with the shake animation.
/// </summary>
public class EventShakingCamera : GameEvent
{
}
