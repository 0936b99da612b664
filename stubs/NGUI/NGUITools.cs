// Stand-in for NGUI's NGUITools: adding, removing and showing UI objects, and finding the UI camera.
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}

	public static void Destroy(Object obj)
	{
		if (obj == null)
		{
			return;
		}
		GameObject go = obj as GameObject;
		if (go != null)
		{
			go.transform.parent = null;
		}
		Object.Destroy(obj);
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
		{
			go.SetActive(state);
		}
	}

	/// <summary>
	/// Ignores the layer; NGUI returns a camera whose culling mask contains that layer.
	/// </summary>
	public static Camera FindCameraForLayer(int layer)
	{
		return UICamera.currentCamera != null ? UICamera.currentCamera : Camera.main;
	}
}
