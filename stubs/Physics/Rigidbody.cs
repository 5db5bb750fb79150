// A stand-in for the engine's rigid body, not the engine: each fixed step it adds forces and gravity to
// the velocity and moves the object by it. It generates no contacts.
namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	[System.Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1f;
		public RigidbodyConstraints constraints;

		// forces (divided by mass at the step), accelerations and velocity changes waiting for the next step
		Vector3 force, accel, dv;

		public Rigidbody()
		{
			if (EngineHost.PhysicsStep == null) EngineHost.PhysicsStep = SimulateAll;
		}

		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.Force: force += f; break;
				case ForceMode.Acceleration: accel += f; break;
				case ForceMode.Impulse: dv += f / mass; break;
				default: dv += f; break;
			}
		}

		internal static void SimulateAll(float dt)
		{
			foreach (Rigidbody rb in FindObjectsOfType<Rigidbody>()) rb.Step(dt);
		}

		void Step(float dt)
		{
			Vector3 change = dv + (force / mass + accel) * dt;
			force = accel = dv = Vector3.zero;
			if (isKinematic) return;
			velocity += change;
			if (useGravity) velocity += Physics.gravity * dt;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0f;
			transform.position += velocity * dt;
		}
	}
}
