/// <summary>
/// Sent after a package is unlocked and saved.
/// </summary>
public class PackageUnlockedEvent : GameEvent
{
	public PackageUnlockedEvent()
	{
	}
}
