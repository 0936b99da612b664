// Stand-in for NGUI's UICamera: the touch being handled and its hit point, and the driver's calls that deliver touches to an object.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 delta;
	}

	public static RaycastHit lastHit;
	public static MouseOrTouch currentTouch = new MouseOrTouch();

	private static UICamera s_instance;

	public static Camera currentCamera
	{
		get { return s_instance != null ? s_instance.camera : null; }
	}

	private void Awake()
	{
		s_instance = this;
	}

	public static bool Press(GameObject go, Vector2 screenPos)
	{
		if (!TakesTouches(go))
		{
			return false;
		}
		SetTouch(screenPos, Vector2.zero);
		go.SendMessage("OnPress", true);
		return true;
	}

	public static bool Drag(GameObject go, Vector2 screenPos)
	{
		if (!TakesTouches(go))
		{
			return false;
		}
		SetTouch(screenPos, screenPos - currentTouch.pos);
		go.SendMessage("OnDrag", currentTouch.delta);
		return true;
	}

	public static bool Release(GameObject go)
	{
		if (!TakesTouches(go))
		{
			return false;
		}
		SetTouch(currentTouch.pos, Vector2.zero);
		go.SendMessage("OnPress", false);
		return true;
	}

	public static bool Click(GameObject go)
	{
		if (!TakesTouches(go))
		{
			return false;
		}
		SetTouch(currentTouch.pos, Vector2.zero);
		go.SendMessage("OnClick");
		return true;
	}

	internal static void Reset()
	{
		lastHit = new RaycastHit();
		currentTouch = new MouseOrTouch();
		s_instance = null;
	}

	private static bool TakesTouches(GameObject go)
	{
		if (go == null || !go.activeInHierarchy)
		{
			return false;
		}
		UIButton button = go.GetComponent<UIButton>();
		return button == null || button.isEnabled;
	}

	private static void SetTouch(Vector2 screenPos, Vector2 delta)
	{
		currentTouch.pos = screenPos;
		currentTouch.delta = delta;
		Camera cam = currentCamera != null ? currentCamera : Camera.main;
		// No raycast happens: lastHit gets only the touch point in world space, while NGUI fills
		// it from a physics raycast that hit a collider.
		Vector3 point = cam.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, 0f));
		RaycastHit hit = new RaycastHit();
		hit.point = point;
		lastHit = hit;
	}
}
