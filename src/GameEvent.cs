/// <summary>
/// Base of every event sent through EventSystem.
/// </summary>
public class GameEvent
{
}
