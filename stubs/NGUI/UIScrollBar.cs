// Stand-in for NGUI's UIScrollBar: the scroll position and bar size of a draggable panel.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	public float scrollValue;
	public float barSize = 1f;
}
