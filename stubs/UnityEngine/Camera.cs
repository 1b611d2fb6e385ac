// Stand-in for the Unity engine's Camera: orthographic and perspective projection to the viewport (no rotation).
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float aspect = 1.5f;
		public int cullingMask = -1;

		public static Camera[] allCameras
		{
			get { return Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); }
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			float height = orthographic ? 2f * orthographicSize : 2f * d.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(0.5f + d.x / (height * aspect), 0.5f + d.y / height, d.z);
		}
	}
}
