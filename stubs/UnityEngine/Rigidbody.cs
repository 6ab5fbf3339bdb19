// Stand-in for UnityEngine.Rigidbody (Unity engine): keeps what is set, position/rotation are the transform's; no physics world, forces move nothing.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool isKinematic { get; set; }
        public bool detectCollisions { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }
        public Vector3 centerOfMass { get; set; }

        /// <summary>
        /// Forces are ignored in this stub, unlike Unity, where they change the body's velocity on
        /// the next physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { }
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) { }
        public void MovePosition(Vector3 position) { this.position = position; }
        public bool IsSleeping() { return false; }
        public void WakeUp() { }
    }
}
