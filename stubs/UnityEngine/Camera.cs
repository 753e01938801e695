// Stand-in for the Unity engine (UnityEngine): cameras by a plain pinhole projection, and raycasts against the colliders' bounds.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public bool orthographic;
		public float orthographicSize = 5f;
		public int cullingMask = -1;
		public Color backgroundColor = Color.black;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		public static Camera[] allCameras
		{
			get { return Engine.FindObjects(typeof(Camera), false).ConvertAll(o => (Camera)o).ToArray(); }
		}

		/// <summary>
		/// pixelWidth and pixelHeight are floats here, the screen size times the normalized rect;
		/// in Unity they are ints.
		/// </summary>
		public float pixelWidth { get { return Screen.width * rect.width; } }
		public float pixelHeight { get { return Screen.height * rect.height; } }
		public Rect pixelRect { get { return new Rect(Screen.width * rect.x, Screen.height * rect.y, pixelWidth, pixelHeight); } }
		public float aspect { get { return pixelWidth / pixelHeight; } }

		private float Focal() { return pixelHeight * 0.5f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

		/// <summary>
		/// This is always a perspective projection, and the rect's x and y offset is left out.
		/// Unity projects orthographic cameras differently and adds the viewport's offset.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float z = local.z;
			float d = Mathf.Abs(z) < 1e-6f ? 1e-6f : z;
			float f = Focal();
			return new Vector3(pixelWidth * 0.5f + local.x / d * f, pixelHeight * 0.5f + local.y / d * f, z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 s = WorldToScreenPoint(position);
			return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
		}

		private Vector3 LocalDirection(Vector3 screen)
		{
			float f = Focal();
			return new Vector3((screen.x - pixelWidth * 0.5f) / f, (screen.y - pixelHeight * 0.5f) / f, 1f);
		}

		/// <summary>
		/// The ray starts at the camera's position. Unity starts it on the near clip plane, and an
		/// orthographic camera there casts parallel rays.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position, transform.rotation * LocalDirection(position));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + transform.rotation * (LocalDirection(position) * position.z);
		}

		public Ray ViewportPointToRay(Vector3 position)
		{
			return ScreenPointToRay(new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z));
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public int triangleIndex;
		public Vector3 barycentricCoordinate;
		public Vector2 textureCoord;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.GetComponent<Rigidbody>() : null; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public const int AllLayers = -1;
		public const int IgnoreRaycastLayer = 1 << 2;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		// Every hit of the ray, nearest first, against the bounds of the active colliders on the masked layers.
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Object o in Engine.FindObjects(typeof(Collider), false))
			{
				Collider c = (Collider)o;
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				RaycastHit hit;
				if (RaycastCollider(c, ray, out hit, distance)) hits.Add(hit);
			}
			// Unity's RaycastAll promises no order for its hits; sorting them nearest first is
			// this stub's own choice.
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		internal static bool RaycastCollider(Collider c, Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			Bounds b = c.bounds;
			float enter;
			if (!b.IntersectRay(ray, out enter) || enter < 0f || enter > distance) return false;
			Vector3 point = ray.GetPoint(enter);
			Vector3 local = point - b.center;
			Vector3 ext = b.extents;
			Vector3 n = Vector3.zero;
			float best = -1f;
			for (int axis = 0; axis < 3; axis++)
			{
				float e = ext[axis] == 0f ? 1f : Mathf.Abs(local[axis]) / ext[axis];
				if (e > best) { best = e; n = Vector3.zero; n[axis] = local[axis] >= 0f ? 1f : -1f; }
			}
			hit.point = point;
			hit.normal = n;
			hit.distance = enter;
			hit.collider = c;
			return true;
		}

		public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, Mathf.Infinity, DefaultRaycastLayers); }
		public static RaycastHit[] RaycastAll(Ray ray, float distance) { return RaycastAll(ray, distance, DefaultRaycastLayers); }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask) { return RaycastAll(new Ray(origin, direction), distance, layerMask); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray) { RaycastHit h; return Raycast(ray, out h); }
		public static bool Raycast(Ray ray, float distance) { RaycastHit h; return Raycast(ray, out h, distance); }
		public static bool Raycast(Ray ray, float distance, int layerMask) { RaycastHit h; return Raycast(ray, out h, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction) { return Raycast(new Ray(origin, direction)); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return Raycast(new Ray(origin, direction), distance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { return Raycast(new Ray(origin, direction), distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(new Ray(origin, direction), out hitInfo); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(new Ray(origin, direction), out hitInfo, distance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask); }

		public static bool Linecast(Vector3 start, Vector3 end) { return Linecast(start, end, DefaultRaycastLayers); }
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) { return Raycast(start, end - start, Vector3.Distance(start, end), layerMask); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) { return Raycast(start, end - start, out hitInfo, Vector3.Distance(start, end)); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) { return Raycast(start, end - start, out hitInfo, Vector3.Distance(start, end), layerMask); }
	}
}
