/*
 * A plain stand-in for the Unity engine: cameras, box colliders, the character controller, rays
 * and the mouse events that Unity sends to objects with colliders. Colliders are axis-aligned
 * boxes; nothing is rendered, and Graphics only records what was drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	/// <summary>
	/// Colliders are axis-aligned boxes built from each object's position. Raycasts, character
	/// moves, and trigger and mouse events all test those boxes.
	/// </summary>
	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public float[] layerCullDistances = new float[32];

		/// <summary>
		/// Unity returns the first enabled camera tagged MainCamera. This stub takes the first
		/// active, enabled camera in scene order and ignores tags.
		/// </summary>
		public static Camera main {
			get {
				foreach (GameObject go in Host.objects)
					if (go.activeInHierarchy && go.camera != null && go.camera.enabled) return go.camera;
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position) {
			float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float aspect = (float)Screen.width / Screen.height;
			Vector3 local = new Vector3((2 * position.x / Screen.width - 1) * tan * aspect, (2 * position.y / Screen.height - 1) * tan, 1);
			// The ray starts at the camera's position, whereas Unity starts it on the near clip
			// plane.
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		internal virtual void Box(Vector3 at, out Vector3 min, out Vector3 max) { min = max = at; }

		internal bool Overlaps(Vector3 min, Vector3 max) {
			Vector3 a, b;
			Box(transform.position, out a, out b);
			return min.x < b.x && max.x > a.x && min.y < b.y && max.y > a.y && min.z < b.z && max.z > a.z;
		}

		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider : Collider {
		public Vector3 center = Vector3.zero;
		public Vector3 size = new Vector3(1, 1, 1);

		internal override void Box(Vector3 at, out Vector3 min, out Vector3 max) {
			min = at + center - size / 2;
			max = at + center + size / 2;
		}
	}

	/// <summary>
	/// Unity's CharacterController is a capsule, and its Move returns collision flags. Here it is a
	/// box sized by radius and height, and Move returns nothing.
	/// </summary>
	public class CharacterController : Collider {
		public float radius = 0.5f;
		public float height = 2;
		public Vector3 center = Vector3.zero;
		public Vector3 velocity { get; private set; }
		readonly HashSet<Collider> inside = new HashSet<Collider>();

		internal override void Box(Vector3 at, out Vector3 min, out Vector3 max) {
			Vector3 half = new Vector3(radius, height / 2, radius);
			min = at + center - half;
			max = at + center + half;
		}

		public void Move(Vector3 motion) {
			Vector3 start = transform.position, pos = start;
			float[] m = { motion.x, motion.y, motion.z };
			for (int axis = 0; axis < 3; axis++) {
				Vector3 next = pos + new Vector3(axis == 0 ? m[0] : 0, axis == 1 ? m[1] : 0, axis == 2 ? m[2] : 0);
				if (!Physics.Colliders().Any(c => c != this && !c.isTrigger && Touches(c, next) && !Touches(c, pos))) pos = next;
			}
			transform.position = pos;
			velocity = Time.deltaTime > 0 ? (pos - start) / Time.deltaTime : Vector3.zero;
			HashSet<Collider> now = new HashSet<Collider>(Physics.Colliders().Where(c => c != this && c.isTrigger && Touches(c, pos)));
			foreach (Collider c in now.Except(inside).ToList()) {
				Host.Call(c.gameObject, "OnTriggerEnter", this);
				Host.Call(gameObject, "OnTriggerEnter", c);
			}
			foreach (Collider c in inside.Except(now).ToList()) {
				Host.Call(c.gameObject, "OnTriggerExit", this);
				Host.Call(gameObject, "OnTriggerExit", c);
			}
			inside.Clear();
			inside.UnionWith(now);
		}

		bool Touches(Collider c, Vector3 at) {
			Vector3 min, max;
			Box(at, out min, out max);
			return c.Overlaps(min, max);
		}
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static GameObject mouseOver, mouseDown;

		internal static IEnumerable<Collider> Colliders() {
			return Host.objects.ToArray().SelectMany(go => go.components.OfType<Collider>()).Where(c => c.Live).ToList();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			float best = maxDistance;
			foreach (Collider c in Colliders()) {
				Vector3 min, max;
				c.Box(c.transform.position, out min, out max);
				float t = Enter(ray, min, max);
				if (t > 0 && t <= best) {
					best = t;
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, distance = t, collider = c };
				}
			}
			return hitInfo.collider != null;
		}

		// The distance at which the ray enters the box, or -1 when it misses it or starts inside.
		static float Enter(Ray ray, Vector3 min, Vector3 max) {
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-9f) {
					if (o[i] < lo[i] || o[i] > hi[i]) return -1;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far && near > 0 ? near : -1;
		}

		internal static void SendMouseEvents() {
			Camera cam = Camera.main;
			RaycastHit hit;
			GameObject over = cam != null && Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit) ? hit.collider.gameObject : null;
			if (over != mouseOver) {
				if (mouseOver) Host.Call(mouseOver, "OnMouseExit");
				if (over != null) Host.Call(over, "OnMouseEnter");
				mouseOver = over;
			}
			if (Input.pressed && over != null) {
				mouseDown = over;
				Host.Call(over, "OnMouseDown");
			}
			if (Input.released && mouseDown) {
				Host.Call(mouseDown, "OnMouseUp");
				mouseDown = null;
			}
		}

		internal static void Reset() {
			mouseOver = mouseDown = null;
			gravity = new Vector3(0, -9.81f, 0);
		}
	}

	public class Mesh : Object { }

	public class MeshFilter : Component {
		public Mesh sharedMesh;
	}

	public static class Graphics {
		/// <summary>What the last frame drew: each mesh with its matrix and the material set by SetPass.</summary>
		public static readonly List<(Mesh mesh, Matrix4x4 matrix, Material material)> drawn = new List<(Mesh, Matrix4x4, Material)>();
		internal static Material pass;

		public static void DrawMeshNow(Mesh mesh, Matrix4x4 matrix) { drawn.Add((mesh, matrix, pass)); }
	}
}
