/// <summary>
/// Asks screencapturer to read the given screen rectangle, in pixels, at the end of the frame.
/// </summary>
public class RequestScreenShotEvent : GameEvent
{
	public int m_nX;
	public int m_nY;
	public int m_nWidth;
	public int m_nHeight;

	public RequestScreenShotEvent( int nX, int nY, int nWidth, int nHeight )
	{
		m_nX		= nX;
		m_nY		= nY;
		m_nWidth	= nWidth;
		m_nHeight	= nHeight;
	}
}
