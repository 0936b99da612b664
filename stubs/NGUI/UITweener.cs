// Stand-in for NGUI's UITweener, TweenPosition and TweenScale: linear tweens driven by Time.deltaTime that report when they end.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	private float m_fFactor;
	private bool m_bForward = true;

	public void Play(bool forward)
	{
		m_bForward = forward;
		enabled = true;
	}

	public void Reset()
	{
		m_fFactor = m_bForward ? 0f : 1f;
		OnUpdate(m_fFactor, false);
	}

	private void Update()
	{
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		// Always linear and played once; NGUI tweeners also apply an animation curve and can loop
		// or ping-pong.
		m_fFactor = Mathf.Clamp01(m_fFactor + (m_bForward ? step : -step));
		bool finished = m_bForward ? m_fFactor >= 1f : m_fFactor <= 0f;
		OnUpdate(m_fFactor, finished);
		if (finished)
		{
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, this);
			}
		}
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}
