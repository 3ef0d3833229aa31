// A plain stand-in for the Unity engine: a box-shaped physics step and raycast, written from the
// callers in src/. Forces move bodies but never turn them; boxes are world-axis-aligned.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        /// <summary>
        /// Only stored; the step here never reads it, while Unity applies forces and turning about
        /// this point.
        /// </summary>
        public Vector3 centerOfMass;
        internal Vector3 force;
        internal Vector3? movedTo;
        internal Quaternion? turnedTo;

        public void AddForceAtPosition(Vector3 force, Vector3 position) => this.force = this.force + force;
        public void AddRelativeForce(Vector3 force) => this.force = this.force + transform.TransformDirection(force);
        /// <summary>
        /// Gives the body's whole velocity for any point, while Unity adds the part due to angular
        /// velocity at that point.
        /// </summary>
        public Vector3 GetPointVelocity(Vector3 worldPoint) => velocity;
        public void MovePosition(Vector3 position) => movedTo = position;
        public void MoveRotation(Quaternion rotation) => turnedTo = rotation;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 worldCenter => transform.position + center;

        /// <summary>How deep the two boxes sink into each other on each axis; all positive when they overlap.</summary>
        internal Vector3 Overlap(BoxCollider other)
        {
            var overlap = new Vector3();
            for (int i = 0; i < 3; i++)
                overlap[i] = (size[i] + other.size[i]) / 2 - System.Math.Abs(worldCenter[i] - other.worldCenter[i]);
            return overlap;
        }
    }

    public enum ConfigurableJointMotion { Locked, Limited, Free }
    public enum RotationDriveMode { XYAndZ, Slerp }
    public enum JointProjectionMode { None, PositionAndRotation }

    public struct SoftJointLimit { public float limit; }
    public struct SoftJointLimitSpring { public float spring, damper; }
    public struct JointDrive { public float positionSpring, positionDamper, maximumForce; }

    /// <summary>Only the linear lock is simulated; limits, springs and drives are kept as set.</summary>
    public class ConfigurableJoint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 anchor;
        /// <summary>
        /// Not acted on: connectedAnchor stays as assigned, while Unity with this flag true
        /// computes it from the anchor.
        /// </summary>
        public bool autoConfigureConnectedAnchor = true;
        public Vector3 connectedAnchor;
        public ConfigurableJointMotion xMotion = ConfigurableJointMotion.Free, yMotion = ConfigurableJointMotion.Free, zMotion = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion angularXMotion = ConfigurableJointMotion.Free, angularYMotion = ConfigurableJointMotion.Free, angularZMotion = ConfigurableJointMotion.Free;
        public SoftJointLimit highAngularXLimit, lowAngularXLimit, angularYLimit;
        public SoftJointLimitSpring angularYZLimitSpring;
        public RotationDriveMode rotationDriveMode;
        public JointDrive angularXDrive;
        public JointProjectionMode projectionMode;
        public bool enableCollision;

        internal bool locked => connectedBody != null && xMotion == ConfigurableJointMotion.Locked
            && yMotion == ConfigurableJointMotion.Locked && zMotion == ConfigurableJointMotion.Locked;
    }

    /// <summary>A renderer's effect, not rebuilt: it only keeps whether it plays.</summary>
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Rigidbody, BoxCollider)> touching = new HashSet<(Rigidbody, BoxCollider)>();

        static IEnumerable<T> Active<T>() => PlayerLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);

        /// <summary>The nearest non-trigger box within maxDistance; a box that holds the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            direction = direction.normalized;
            bool found = false;
            // Triggers are always skipped here, while Unity's raycasts hit trigger colliders too
            // under the default Physics.queriesHitTriggers setting.
            foreach (BoxCollider box in Active<BoxCollider>().Where(b => !b.isTrigger))
            {
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                int face = 0;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    float low = box.worldCenter[i] - box.size[i] / 2, high = box.worldCenter[i] + box.size[i] / 2;
                    if (System.Math.Abs(direction[i]) < 1e-9f)
                    {
                        if (origin[i] < low || origin[i] > high) far = float.NegativeInfinity;
                        continue;
                    }
                    float t1 = (low - origin[i]) / direction[i], t2 = (high - origin[i]) / direction[i];
                    if (System.Math.Min(t1, t2) > near) { near = System.Math.Min(t1, t2); face = i; }
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                }
                if (near > far || near < 0 || near > maxDistance || (found && near >= hitInfo.distance)) continue;
                var normal = new Vector3();
                normal[face] = direction[face] > 0 ? -1 : 1;
                hitInfo = new RaycastHit { point = origin + direction * near, normal = normal, distance = near };
                found = true;
            }
            return found;
        }

        /// <summary>One physics step: forces and gravity, joints, pushes out of fixed boxes, then trigger messages.</summary>
        internal static void Simulate(float dt)
        {
            var bodies = Active<Rigidbody>();
            var boxes = Active<BoxCollider>();
            foreach (Rigidbody body in bodies)
            {
                body.velocity = body.velocity + (body.force / body.mass + gravity) * dt;
                body.transform.position = (body.movedTo ?? body.transform.position) + body.velocity * dt;
                body.force = Vector3.zero;
                body.transform.rotation = body.turnedTo ?? body.transform.rotation;
                body.movedTo = null;
                body.turnedTo = null;
            }
            foreach (Rigidbody body in bodies)
            {
                ConfigurableJoint joint = body.GetComponent<ConfigurableJoint>();
                if (joint == null || !joint.locked) continue;
                Transform other = joint.connectedBody.transform;
                body.transform.position = other.TransformPoint(joint.connectedAnchor) - body.transform.rotation * joint.anchor;
                body.velocity = joint.connectedBody.velocity;
            }
            var now = new HashSet<(Rigidbody, BoxCollider)>();
            foreach (Rigidbody body in bodies)
            {
                BoxCollider own = body.GetComponent<BoxCollider>();
                if (own == null) continue;
                // Only boxes without a Rigidbody are tested, so two bodies pass through each
                // other, where Unity would collide them.
                foreach (BoxCollider box in boxes.Where(b => b.gameObject != body.gameObject && b.GetComponent<Rigidbody>() == null))
                {
                    Vector3 overlap = own.Overlap(box);
                    if (overlap.x <= 0 || overlap.y <= 0 || overlap.z <= 0) continue;
                    if (box.isTrigger)
                    {
                        // No OnTriggerEnter is sent, even on the first overlapping step, and only
                        // the body's object hears it; Unity sends OnTriggerEnter first and tells
                        // both objects.
                        now.Add((body, box));
                        PlayerLoop.SendToObject(body.gameObject, "OnTriggerStay", box);
                        continue;
                    }
                    if (own.isTrigger) continue;
                    int axis = overlap.x < overlap.y ? (overlap.x < overlap.z ? 0 : 2) : (overlap.y < overlap.z ? 1 : 2);
                    float side = own.worldCenter[axis] >= box.worldCenter[axis] ? 1 : -1;
                    Vector3 push = new Vector3(), velocity = body.velocity;
                    push[axis] = side * overlap[axis];
                    body.transform.position = body.transform.position + push;
                    if (velocity[axis] * side < 0) velocity[axis] = 0;
                    body.velocity = velocity;
                }
            }
            foreach (var (body, box) in touching.Where(pair => !now.Contains(pair)))
                PlayerLoop.SendToObject(body.gameObject, "OnTriggerExit", box);
            touching = now;
        }

        internal static void Reset()
        {
            gravity = new Vector3(0, -9.81f, 0);
            touching.Clear();
        }
    }
}
