// Stand-in for the Unity engine's physics, particle, render and sound components (UnityEngine).
// They are plain data: the host plays the physics (moves bodies, sets wheels on the ground, sends
// OnTriggerEnter / OnCollisionEnter / OnJointBreak); forces only change a body's velocities.
namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public enum CollisionDetectionMode { Discrete, Continuous }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool isKinematic;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public CollisionDetectionMode collisionDetectionMode;

        public void AddForce(Vector3 force)
        {
            // The velocity changes at once, by force × deltaTime / mass, unlike Unity, which
            // applies the force during its next physics step.
            velocity = velocity + force * (Time.deltaTime / mass);
        }

        public void AddRelativeTorque(float x, float y, float z)
        {
            // The torque is added in world axes and divided by the mass, unlike Unity, which
            // applies it in the body's local axes through its inertia tensor.
            angularVelocity = angularVelocity + new Vector3(x, y, z) * (Time.deltaTime / mass);
        }
    }

    public struct JointSpring
    {
        public float damper;
    }

    public struct WheelFrictionCurve
    {
        public float stiffness;
        public float asymptoteSlip;
        public float extremumSlip;
    }

    /// <summary>isGrounded and rpm are what the host says.</summary>
    public class WheelCollider : Component
    {
        public JointSpring suspensionSpring;
        public WheelFrictionCurve forwardFriction;
        public bool isGrounded;
        public float motorTorque;
        public float brakeTorque;
        public float rpm;
    }

    public class HingeJoint : Component
    {
        public Rigidbody connectedBody;
        public float breakTorque;
        public Vector3 axis;
    }

    public class Collider : Component { }
    public class Collision { }

    public class ParticleSystem : Component
    {
        public bool enableEmission;
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
        public Vector3 localVelocity;
    }

    public class ParticleAnimator : Component
    {
        public Color[] colorAnimation = new Color[0];
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public Material[] materials = new Material[0];
    }

    public class Camera : Component
    {
        public float orthographicSize = 1;
        public static Camera mainCamera { get { return System.Linq.Enumerable.FirstOrDefault(Engine.All<Camera>()); } }
    }

    public class AudioSource : Component
    {
        public float pitch = 1;
    }
}
