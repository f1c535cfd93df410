// Stand-in for Unity's physics components (Collider, Collision, Rigidbody, CharacterJoint): values are kept; nothing is simulated.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	// What OnCollisionEnter receives: the other object's collider.
	public class Collision
	{
		public Collision(Collider collider)
		{
			this.collider = collider;
		}

		public Collider collider { get; private set; }

		public Transform transform
		{
			get { return collider.transform; }
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public bool isKinematic;
		public bool useGravity = true;

		// The body sits where its transform is.
		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public Quaternion rotation
		{
			get { return transform.rotation; }
			set { transform.rotation = value; }
		}

		// No simulation steps, so the force is applied at once, as an impulse.
		public void AddForce(Vector3 force)
		{
			velocity = velocity + force / mass;
		}
	}

	public class CharacterJoint : Component
	{
	}
}
