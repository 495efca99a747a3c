// Stand-in for Unity's physics and camera: Rigidbody (gravity, AddForce, velocity integrated in FixedUpdate), colliders, Raycast/OverlapPoint that find nothing, Camera.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;

		public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }

		internal void Integrate(float dt)
		{
			if (useGravity) velocity += new Vector3(0, -9.81f, 0) * dt;
			transform.position += velocity * dt;
		}
	}

	public class Collider : Component { }
	public class Collider2D : Component { }

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		/// <summary>
		/// Never hits anything, whatever the distance or mask; Unity casts against the scene's
		/// colliders.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(ray, out hitInfo); }
	}

	public static class Physics2D
	{
		/// <summary>
		/// Always null; Unity returns a 2D collider overlapping the point.
		/// </summary>
		public static Collider2D OverlapPoint(Vector2 point) { return null; }
		public static Collider2D OverlapPoint(Vector2 point, int layerMask, float minDepth, float maxDepth) { return null; }
	}

	// An orthographic camera: orthographicSize world units from the screen's centre to its top edge.
	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		public float nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 1f;

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = orthographicSize / (Screen.height / 2f);
			return transform.position + new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), Vector3.forward); }
	}
}
