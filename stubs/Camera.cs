// Stand-in for the Unity engine (nothing is drawn): Camera with a real projection between screen and world.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, orthographicSize = 5;
		public bool orthographic;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
		/// <summary>
		/// In this stub aspect is read-only and always pixelRect's width over its height, whereas
		/// Unity's Camera.aspect can also be set.
		/// </summary>
		public float aspect => pixelRect.width / pixelRect.height;

		public static Camera[] allCameras =>
			Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<Camera>()).Where(c => c.enabled).ToArray();
		public static Camera main => allCameras.FirstOrDefault(c => c.go.tag == "MainCamera");

		// Half extents of the view at distance 1 (perspective) or of the view box (orthographic).
		Vector2 Half()
		{
			float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector2(h * aspect, h);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Rect r = pixelRect;
			Vector2 h = Half();
			float nx = (position.x - r.x) / r.width * 2 - 1, ny = (position.y - r.y) / r.height * 2 - 1;
			var rot = transform.rotation;
			if (orthographic)
				return new Ray(transform.position + rot * new Vector3(nx * h.x, ny * h.y, nearClipPlane), rot * Vector3.forward);
			var d = new Vector3(nx * h.x, ny * h.y, 1);
			return new Ray(transform.position + rot * (d * nearClipPlane), rot * d);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Rect r = pixelRect;
			Vector2 h = Half();
			var l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float k = orthographic ? 1 : l.z;
			return new Vector3(r.x + (l.x / (k * h.x) + 1) / 2 * r.width, r.y + (l.y / (k * h.y) + 1) / 2 * r.height, l.z);
		}
	}
}
