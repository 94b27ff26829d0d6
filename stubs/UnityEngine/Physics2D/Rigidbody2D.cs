// Stand-in for Unity's Rigidbody2D, RigidbodyConstraints2D, PhysicsMaterial2D and Collision2D (engine not available here): values only, nothing moves by itself; the host reports contacts.
namespace UnityEngine
{
    public enum RigidbodyConstraints2D { None }

    public class PhysicsMaterial2D : Object { }

    public class Rigidbody2D : Component
    {
        public float mass = 1, drag, angularDrag = 0.05f, gravityScale = 1;
        public bool isKinematic;
        public RigidbodyConstraints2D constraints;
        public PhysicsMaterial2D sharedMaterial;
        public Vector2 velocity;

        /// <summary>A force acts over one physics step.</summary>
        public void AddForce(Vector2 force) { velocity += force / mass * Time.fixedDeltaTime; }
    }

    public class Collision2D
    {
        public Collision2D(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }
}
