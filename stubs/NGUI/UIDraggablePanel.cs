// Stand-in for NGUI's UIDraggablePanel and UIDragPanelContents: a panel of pages dragged sideways, keeping its scroll bar in step.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	public float viewSize;
	public UIScrollBar horizontalScrollBar;

	private bool m_bRecenter;

	private void Start()
	{
		UpdateScrollbars();
	}

	public void Press(bool pressed)
	{
		m_bRecenter = !pressed;
	}

	/// <summary>
	/// Moves by the raw delta alone; NGUI's draggable panel also keeps momentum after release and
	/// springs back inside its bounds.
	/// </summary>
	public void Drag(Vector2 delta)
	{
		Vector3 pos = transform.localPosition;
		pos.x += delta.x;
		transform.localPosition = pos;
		UpdateScrollbars();
	}

	public void UpdateScrollbars()
	{
		if (horizontalScrollBar == null)
		{
			return;
		}
		float min = float.MaxValue;
		float max = float.MinValue;
		foreach (Transform child in transform)
		{
			if (child.gameObject.activeSelf)
			{
				min = Mathf.Min(min, child.localPosition.x);
				max = Mathf.Max(max, child.localPosition.x);
			}
		}
		if (min > max)
		{
			return;
		}
		float range = max - min;
		float offset = 0f - transform.localPosition.x - min;
		float overshoot = Mathf.Max(0f, -offset) + Mathf.Max(0f, offset - range);
		horizontalScrollBar.scrollValue = range > 0f ? Mathf.Clamp01(offset / range) : 0f;
		horizontalScrollBar.barSize = viewSize / (viewSize + range + overshoot);
	}

	private void Update()
	{
		if (!m_bRecenter)
		{
			return;
		}
		m_bRecenter = false;
		UICenterOnChild center = GetComponent<UICenterOnChild>();
		if (center != null)
		{
			center.Recenter();
		}
	}
}

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;

	private void OnPress(bool pressed)
	{
		if (draggablePanel != null)
		{
			draggablePanel.Press(pressed);
		}
	}

	private void OnDrag(Vector2 delta)
	{
		if (draggablePanel != null)
		{
			draggablePanel.Drag(delta);
		}
	}
}
