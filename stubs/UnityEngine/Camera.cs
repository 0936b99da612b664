// Stand-in for Unity's Camera and Screen: one fixed orthographic view where a world unit is a screen pixel.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = Screen.height / 2f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineLoop.AllObjects())
				{
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled && go.activeInHierarchy)
						return cam;
				}
				return null;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return new Vector3(position.x + Screen.width / 2f, position.y + Screen.height / 2f, position.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, position.z);
		}
	}

	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}
}
