// Stand-in for Unity's physics components. No physics engine: a Rigidbody only gathers the forces
// and torques of a step into its velocities and moves by its velocity at each fixed step. The
// colliders, Collision, Cloth and ConfigurableJoint hold the settings that the plug-in writes.
namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public float mass = 1f;
        Vector3 force, torque;

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        /// <summary>Force and Acceleration act over the step; Impulse and VelocityChange at once. Force and Impulse divide by mass.</summary>
        public void AddForce(Vector3 amount, ForceMode mode = ForceMode.Force) => force += Scale(amount, mode);
        public void AddTorque(Vector3 amount, ForceMode mode = ForceMode.Force) => torque += Scale(amount, mode);

        Vector3 Scale(Vector3 amount, ForceMode mode)
        {
            var perMass = mode == ForceMode.Force || mode == ForceMode.Impulse ? amount / mass : amount;
            return mode == ForceMode.Force || mode == ForceMode.Acceleration ? perMass * Time.fixedDeltaTime : perMass;
        }

        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                velocity += force;
                angularVelocity += torque;
                position += velocity * dt;
            }
            force = torque = Vector3.zero;
        }
    }

    public class Collider : Component { }

    /// <summary>What the engine hands to OnCollisionEnter: the object that was hit.</summary>
    public class Collision
    {
        public GameObject gameObject;
    }
    public class CapsuleCollider : Collider { }

    public class Cloth : Component
    {
        public CapsuleCollider[] capsuleColliders;
    }

    public enum ConfigurableJointMotion { Locked, Limited, Free }

    public class ConfigurableJoint : Component
    {
        public ConfigurableJointMotion xMotion, yMotion, zMotion, angularXMotion, angularYMotion, angularZMotion;
    }
}
