// A stand-in for the engine's colliders, not the engine: they hold their shape and report axis-aligned
// world bounds; the stand-in generates no contacts (the host sends them as messages).
namespace UnityEngine
{
	public class PhysicMaterial : Object
	{
		public float bounciness;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		PhysicMaterial mat;

		public PhysicMaterial material { get { return mat ?? (mat = new PhysicMaterial()); } set { mat = value; } }

		public Bounds bounds => WorldBounds(transform, LocalCenter, LocalSize);

		internal virtual Vector3 LocalCenter => Vector3.zero;
		internal virtual Vector3 LocalSize => Vector3.one;

		// the axis-aligned box around a local box (center, size) placed by the transform
		internal static Bounds WorldBounds(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 sc = t.lossyScale;
			Quaternion q = t.rotation;
			Vector3 e = Vector3.Scale(size, sc) * 0.5f;
			Vector3 ax = q * new Vector3(e.x, 0f, 0f), ay = q * new Vector3(0f, e.y, 0f), az = q * new Vector3(0f, 0f, e.z);
			Vector3 ext = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
				Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y), Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
			return new Bounds(t.position + q * Vector3.Scale(center, sc), ext * 2f);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 LocalCenter => center;
		internal override Vector3 LocalSize => size;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Vector3 LocalCenter => center;
		internal override Vector3 LocalSize => Vector3.one * (radius * 2f);
	}

	// a unit box: the meshes are missing art
	public class MeshCollider : Collider
	{
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}
}
