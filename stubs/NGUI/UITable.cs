// Stand-in for NGUI's UITable: lays its active children out in one column when asked to.
using UnityEngine;

public class UITable : MonoBehaviour
{
	public bool repositionNow;
	public float cellHeight = 100f;

	private void LateUpdate()
	{
		if (!repositionNow)
		{
			return;
		}
		repositionNow = false;
		float y = 0f;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf)
			{
				continue;
			}
			child.localPosition = new Vector3(0f, y, child.localPosition.z);
			y -= cellHeight;
		}
	}
}
