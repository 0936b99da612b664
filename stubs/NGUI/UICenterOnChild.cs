// Stand-in for NGUI's UICenterOnChild: moves its panel so the nearest page is centred, then reports it.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnFinished();

	public OnFinished onFinished;

	public void Recenter()
	{
		Transform nearest = null;
		float nearestDistance = float.MaxValue;
		foreach (Transform child in transform)
		{
			float distance = Mathf.Abs(child.localPosition.x + transform.localPosition.x);
			if (child.gameObject.activeSelf && distance < nearestDistance)
			{
				nearest = child;
				nearestDistance = distance;
			}
		}
		if (nearest != null)
		{
			// Moves at once, whereas NGUI springs the panel there over several frames.
			Vector3 pos = transform.localPosition;
			pos.x = -nearest.localPosition.x;
			transform.localPosition = pos;
		}
		UIDraggablePanel panel = GetComponent<UIDraggablePanel>();
		if (panel != null)
		{
			panel.UpdateScrollbars();
		}
		if (onFinished != null)
		{
			onFinished();
		}
	}
}
