/// <summary>
/// Sent once screencapturer holds the new screenshot.
/// </summary>
public class ScreenShotReadyEvent : GameEvent
{
	public ScreenShotReadyEvent()
	{
	}
}
