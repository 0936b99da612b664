using UnityEngine;

/// <summary>
/// This script will modify the camera's properties to match another camera.
/// Attach it to a camera that you want to be a view into the scene rendered by the specified source camera.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Defaults to Camera.main in Start when left unassigned.
	/// </summary>
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	/// <summary>
	/// Initial event.
	/// </summary>

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 a = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 b = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Normalized viewport rect; y comes from bottomRight because screen y grows upward.
			// Screen 1000x500, a (100,400), b (300,200) gives (0.1, 0.4, 0.2, 0.4).
			Rect rect = new Rect(a.x / Screen.width, b.y / Screen.height,
				(b.x - a.x) / Screen.width, (a.y - b.y) / Screen.height);

			// Size shrinks with the viewport height so content keeps its full-screen scale.
			float size = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;

			if (mCam.orthographicSize != size)
			{
				mCam.orthographicSize = size;
			}
		}
	}
}
