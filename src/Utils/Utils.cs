/*
 * Helpers that load and instantiate resources, reparent an object while copying the parent's
 * layer, project world points onto an orthographic UI camera, and read the UI width.
 */
using Zenmetor.ContractKiller3.Host;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public static class Utils
	{
		public static GameObject LoadAndInstantiate(string path)
		{
			return Instantiate(Load(path));
		}

		public static Object Load(string path)
		{
			return Resources.Load(path);
		}

		public static GameObject Instantiate(Object prefab)
		{
			// The as cast yields null for an asset that is not a GameObject.
			return Object.Instantiate(prefab) as GameObject;
		}

		public static void PlaceUnderAndApplyLayer(GameObject obj, Transform parent)
		{
			obj.transform.SetParent(parent, false);
			// Inactive descendants are included, so the whole subtree takes the parent's layer.
			foreach (Transform t in obj.GetComponentsInChildren<Transform>(true))
			{
				t.gameObject.layer = parent.gameObject.layer;
			}
		}

		public static Vector3 TransformCoordFromMainCameraSpace(Camera targetCamera, Vector3 worldPosition, out float distance, out bool visible)
		{
			Vector3 v = GameplayController.PlayerController.PlayerCameraController.Camera.WorldToViewportPoint(worldPosition);
			distance = v.z;
			visible = v.z > 0 && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
			float height = 2 * targetCamera.orthographicSize;
			Vector3 centre = targetCamera.transform.position;
			// The projection uses the player camera; targetCamera only supplies the plane. For
			// example, orthographic size 1, aspect 1.5 and viewport x 0.75 give centre.x + 0.75.
			// visible is false when the point is behind the camera or outside 0..1.
			return new Vector3(centre.x + (v.x - 0.5f) * height * targetCamera.aspect, centre.y + (v.y - 0.5f) * height, 0);
		}

		public static float GetWidth()
		{
			Camera camera = UICamera.list[0].cachedCamera;
			// Example: orthographic size 1 and aspect 1.5 give a width of 3.
			return 2 * camera.orthographicSize * camera.aspect;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Object.FindObjectOfType<T>();
		}
	}
}
