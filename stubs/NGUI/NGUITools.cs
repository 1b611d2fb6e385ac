// Stands in for NGUI's NGUITools.
using UnityEngine;

public static class NGUITools
{
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		// A null go throws here, while NGUI returns null.
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T found = t.GetComponent<T>();
			if (found != null)
				return found;
		}
		return null;
	}

	public static Camera FindCameraForLayer(int layer)
	{
		foreach (Camera camera in Camera.allCameras)
		{
			if ((camera.cullingMask & (1 << layer)) != 0)
				return camera;
		}
		return null;
	}

	public static T AddMissingComponent<T>(GameObject go) where T : Component
	{
		T found = go.GetComponent<T>();
		return found != null ? found : go.AddComponent<T>();
	}
}
