// Stand-in for UnityEngine (engine): plain physics. A Rigidbody integrates its velocity from the
// forces it is given (no gravity, no collision response). Box, sphere and mesh colliders (a mesh
// collider counts as a unit box) overlap-test each fixed step as oriented boxes and spheres and send
// OnTriggerEnter/Stay/Exit or OnCollisionEnter/Stay/Exit; Physics.Raycast hits them, honouring layer
// masks. A WheelCollider keeps its inputs, finds ground with a downward ray, reports rpm from the
// body's speed along the wheel plus its wheelspin, and pushes (motor torque), slows (brake torque)
// and holds sideways its body, each up to its friction curve's peak times its share of the weight.
using System.Collections.Generic;

namespace UnityEngine
{
    // ---- rigidbody ---------------------------------------------------------------------------
    public class Rigidbody : Component
    {
        [SerializeField] private float m_Mass = 1f;
        [SerializeField] private float m_Drag = 0f;
        [SerializeField] private float m_AngularDrag = 0.05f;
        [SerializeField] private bool m_UseGravity = true;
        [SerializeField] private bool m_IsKinematic;
        [SerializeField] private Vector3 m_CenterOfMass;
        [SerializeField] private bool m_CenterOfMassSet;
        [SerializeField] private Vector3 m_InertiaTensor;
        [SerializeField] private bool m_InertiaTensorSet;
        [SerializeField] private float m_MaxAngularVelocity = 7f;

        private Vector3 velocityField;
        private Vector3 angularVelocityField;
        // What this step's AddForce calls gave, applied by the next physics step.
        private Vector3 forceSum;          // N (time-scaled)
        private Vector3 torqueSum;         // N·m (time-scaled, through the inertia)

        public float mass { get { return m_Mass; } set { m_Mass = Mathf.Max(value, 1e-7f); } }
        /// <summary>Kept as a setting: this stand-in applies no gravity.</summary>
        public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
        /// <summary>A kinematic body is frozen: forces are ignored and its velocity is not integrated. Turning it kinematic clears its velocities, and velocities set while it is kinematic are ignored.</summary>
        public bool isKinematic { get { return m_IsKinematic; } set { if (value) velocityField = angularVelocityField = Vector3.zero; m_IsKinematic = value; } }

        public Vector3 velocity { get { return velocityField; } set { if (!m_IsKinematic) velocityField = value; } }
        /// <summary>World space, radians per second.</summary>
        public Vector3 angularVelocity { get { return angularVelocityField; } set { if (!m_IsKinematic) angularVelocityField = value; } }

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        /// <summary>In the body's space (unscaled). Until set, the center of its colliders' bounds, as Unity computes it.</summary>
        public Vector3 centerOfMass
        {
            get { if (m_CenterOfMassSet) return m_CenterOfMass; Vector3 c, i; AutoMassProperties(out c, out i); return c; }
            set { m_CenterOfMass = value; m_CenterOfMassSet = true; }
        }
        public Vector3 worldCenterOfMass { get { return transform.position + transform.rotation * centerOfMass; } }
        /// <summary>Diagonal inertia in the body's axes. Until set, that of a solid box around its colliders.</summary>
        public Vector3 inertiaTensor
        {
            get { if (m_InertiaTensorSet) return m_InertiaTensor; Vector3 c, i; AutoMassProperties(out c, out i); return i; }
            set { m_InertiaTensor = value; m_InertiaTensorSet = true; }
        }
        public void AddForce(Vector3 force)
        {
            if (m_IsKinematic) return;
            forceSum += force;
        }

        /// <summary>The force, plus the torque it makes about the center of mass.</summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            if (m_IsKinematic) return;
            forceSum += force;
            torqueSum += Vector3.Cross(position - worldCenterOfMass, force);
        }

        /// <summary>Velocity of a world point moving with the body.</summary>
        public Vector3 GetPointVelocity(Vector3 worldPoint)
        {
            return velocityField + Vector3.Cross(angularVelocityField, worldPoint - worldCenterOfMass);
        }

        // Force that a grounded wheel gives: the ground holds pitch and roll, so only the part of
        // its torque about the body's up axis (yaw) turns the body.
        internal void AddWheelForce(Vector3 force, Vector3 point)
        {
            if (m_IsKinematic) return;
            forceSum += force;
            Vector3 up = transform.up;
            Vector3 torque = Vector3.Cross(point - worldCenterOfMass, force);
            torqueSum += up * Vector3.Dot(torque, up);
        }

        // Center and inertia from the box around the body's solid colliders (in its own unscaled
        // space); with none, the center is the origin and the inertia (1, 1, 1), as in Unity.
        private void AutoMassProperties(out Vector3 center, out Vector3 inertia)
        {
            center = Vector3.zero;
            inertia = Vector3.one;
            if (gameObject == null) return;
            Transform t = transform;
            Quaternion inv = Quaternion.Inverse(t.rotation);
            Vector3 origin = t.position;
            bool any = false;
            Vector3 min = Vector3.zero, max = Vector3.zero;
            foreach (Collider c in GetComponentsInChildren<Collider>())
            {
                if (c.isTrigger || !c.enabled || c is WheelCollider || c.attachedRigidbody != this) continue;
                PhysicsShape s;
                if (!c.GetShape(out s)) continue;
                foreach (Vector3 corner in s.Corners())
                {
                    Vector3 p = inv * (corner - origin);
                    if (!any) { min = p; max = p; any = true; }
                    else { min = Vector3.Min(min, p); max = Vector3.Max(max, p); }
                }
            }
            if (!any) return;
            center = (min + max) * 0.5f;
            Vector3 d = max - min;
            float k = m_Mass / 12f;
            inertia = new Vector3(
                Mathf.Max(k * (d.y * d.y + d.z * d.z), 1e-4f),
                Mathf.Max(k * (d.x * d.x + d.z * d.z), 1e-4f),
                Mathf.Max(k * (d.x * d.x + d.y * d.y), 1e-4f));
        }

        private Vector3 ApplyInverseInertia(Vector3 worldTorque)
        {
            Quaternion rot = transform.rotation;
            Vector3 local = Quaternion.Inverse(rot) * worldTorque;
            Vector3 i = inertiaTensor;
            local = new Vector3(
                i.x > 0f ? local.x / i.x : 0f,
                i.y > 0f ? local.y / i.y : 0f,
                i.z > 0f ? local.z / i.z : 0f);
            return rot * local;
        }

        private void ClearForces()
        {
            forceSum = torqueSum = Vector3.zero;
        }

        // First half of a step: this step's forces change the velocities (a = F / m).
        internal void IntegrateVelocity(float dt)
        {
            if (m_IsKinematic) { ClearForces(); return; }
            velocityField += forceSum * dt / m_Mass;
            Vector3 angular = torqueSum * dt;
            if (angular != Vector3.zero) angularVelocityField += ApplyInverseInertia(angular);
            ClearForces();
        }

        // Second half: drag, then the body moves by its velocities, turning about its center of mass.
        internal void IntegratePosition(float dt)
        {
            if (m_IsKinematic) return;
            velocityField *= Mathf.Clamp01(1f - m_Drag * dt);
            angularVelocityField *= Mathf.Clamp01(1f - m_AngularDrag * dt);
            if (angularVelocityField.magnitude > m_MaxAngularVelocity)
                angularVelocityField = angularVelocityField.normalized * m_MaxAngularVelocity;
            // A body at rest stays exactly where it is.
            if (velocityField.Equals(Vector3.zero) && angularVelocityField.Equals(Vector3.zero)) return;

            Transform t = transform;
            Vector3 com = centerOfMass;
            Vector3 worldCom = t.position + t.rotation * com + velocityField * dt;
            Quaternion rot = t.rotation;
            float speed = angularVelocityField.magnitude;
            if (speed > 0f)
                rot = Quaternion.Normalize(Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, angularVelocityField / speed) * rot);
            t.rotation = rot;
            t.position = worldCom - rot * com;
        }
    }

    // ---- colliders ---------------------------------------------------------------------------
    /// <summary>A collider's world shape for one step: an oriented box or a sphere.</summary>
    internal struct PhysicsShape
    {
        public bool isSphere;
        public Vector3 center;
        public Vector3 ax, ay, az;   // box axes (unit)
        public Vector3 half;         // box half extents along ax, ay, az
        public float radius;         // sphere radius

        public static PhysicsShape Box(Transform t, Vector3 localCenter, Vector3 localSize)
        {
            Vector3 s = t.lossyScale;
            Quaternion r = t.rotation;
            PhysicsShape shape = new PhysicsShape();
            shape.center = t.TransformPoint(localCenter);
            shape.ax = r * Vector3.right;
            shape.ay = r * Vector3.up;
            shape.az = r * Vector3.forward;
            shape.half = new Vector3(Mathf.Abs(localSize.x * s.x), Mathf.Abs(localSize.y * s.y), Mathf.Abs(localSize.z * s.z)) * 0.5f;
            return shape;
        }

        public static PhysicsShape Sphere(Transform t, Vector3 localCenter, float localRadius)
        {
            Vector3 s = t.lossyScale;
            PhysicsShape shape = new PhysicsShape();
            shape.isSphere = true;
            shape.center = t.TransformPoint(localCenter);
            shape.radius = Mathf.Abs(localRadius) * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            return shape;
        }

        public Vector3 Axis(int i) { return i == 0 ? ax : i == 1 ? ay : az; }
        public float Half(int i) { return i == 0 ? half.x : i == 1 ? half.y : half.z; }

        /// <summary>The eight corners of the box (of the sphere's bounding box for a sphere).</summary>
        public IEnumerable<Vector3> Corners()
        {
            Vector3 x = isSphere ? Vector3.right * radius : ax * half.x;
            Vector3 y = isSphere ? Vector3.up * radius : ay * half.y;
            Vector3 z = isSphere ? Vector3.forward * radius : az * half.z;
            for (int i = 0; i < 8; i++)
                yield return center + ((i & 1) == 0 ? -x : x) + ((i & 2) == 0 ? -y : y) + ((i & 4) == 0 ? -z : z);
        }

        /// <summary>The point of the shape nearest to p (p itself when inside).</summary>
        public Vector3 ClosestPoint(Vector3 p)
        {
            Vector3 d = p - center;
            if (isSphere)
            {
                float m = d.magnitude;
                return m <= radius ? p : center + d * (radius / m);
            }
            Vector3 result = center;
            for (int i = 0; i < 3; i++)
            {
                Vector3 a = Axis(i);
                float h = Half(i);
                result += a * Mathf.Clamp(Vector3.Dot(d, a), -h, h);
            }
            return result;
        }
    }

    public class Collider : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private bool m_IsTrigger;

        /// <summary>A disabled collider takes part in no test; pairs it was in get their Exit message.</summary>
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
        /// <summary>The Rigidbody on this object or the nearest parent.</summary>
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        internal virtual bool GetShape(out PhysicsShape shape) { shape = default(PhysicsShape); return false; }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] private Vector3 m_Center = Vector3.zero;
        [SerializeField] private Vector3 m_Size = Vector3.one;

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public Vector3 size { get { return m_Size; } set { m_Size = value; } }

        internal override bool GetShape(out PhysicsShape shape) { shape = PhysicsShape.Box(transform, m_Center, m_Size); return true; }
    }

    public class SphereCollider : Collider
    {
        [SerializeField] private Vector3 m_Center = Vector3.zero;
        [SerializeField] private float m_Radius = 0.5f;

        public float radius { get { return m_Radius; } set { m_Radius = value; } }

        internal override bool GetShape(out PhysicsShape shape) { shape = PhysicsShape.Sphere(transform, m_Center, m_Radius); return true; }
    }

    /// <summary>Tested as a unit box around its object's origin (scaled by the transform); the mesh is kept, not read.</summary>
    public class MeshCollider : Collider
    {
        [SerializeField] private Mesh m_Mesh;
        [SerializeField] private bool m_Convex;

        public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
        public bool convex { get { return m_Convex; } set { m_Convex = value; } }

        internal override bool GetShape(out PhysicsShape shape) { shape = PhysicsShape.Box(transform, Vector3.zero, Vector3.one); return true; }
    }

    public struct WheelFrictionCurve
    {
        private float m_ExtremumSlip, m_ExtremumValue, m_AsymptoteSlip, m_AsymptoteValue;

        public float extremumSlip { get { return m_ExtremumSlip; } set { m_ExtremumSlip = value; } }
        public float extremumValue { get { return m_ExtremumValue; } set { m_ExtremumValue = value; } }
        public float asymptoteSlip { get { return m_AsymptoteSlip; } set { m_AsymptoteSlip = value; } }
        public float asymptoteValue { get { return m_AsymptoteValue; } set { m_AsymptoteValue = value; } }

        internal static WheelFrictionCurve Make(float extremumSlip, float extremumValue, float asymptoteSlip, float asymptoteValue)
        {
            WheelFrictionCurve c = new WheelFrictionCurve();
            c.m_ExtremumSlip = extremumSlip;
            c.m_ExtremumValue = extremumValue;
            c.m_AsymptoteSlip = asymptoteSlip;
            c.m_AsymptoteValue = asymptoteValue;
            return c;
        }
    }

    public struct WheelHit
    {
        private Vector3 m_Point;
        private float m_ForwardSlip, m_SidewaysSlip;

        public Vector3 point { get { return m_Point; } set { m_Point = value; } }
        /// <summary>The wheel's surface speed less the ground's, over the ground's (at least 1 m/s): 0 rolling, above 0 spinning, -1 locked (moving forward).</summary>
        public float forwardSlip { get { return m_ForwardSlip; } set { m_ForwardSlip = value; } }
        /// <summary>Slip angle in radians: atan of the sideways over the forward speed at the wheel.</summary>
        public float sidewaysSlip { get { return m_SidewaysSlip; } set { m_SidewaysSlip = value; } }
    }

    /// <summary>
    /// Takes no part in overlap tests or Physics.Raycast. Its ground is found with a ray from its
    /// center down its transform's -up, radius + suspensionDistance long, that ignores triggers and
    /// the colliders of its own body. Grounded, motor torque pushes the body along the wheel
    /// (force = motorTorque / radius at the wheel), brake torque slows the body's speed along the
    /// wheel down to zero, never reversing it, and the ground takes out the sideways speed at the
    /// wheel, turning the body with it. Each force is capped by the grip: its friction curve's
    /// extremumValue times the wheel's share of the body's weight (mass × 9.81 over its grounded
    /// wheels). Motor torque beyond the forward grip spins the wheel up, brake torque beyond it
    /// locks the wheel; the ground brings the spin back at that grip.
    /// </summary>
    public class WheelCollider : Collider
    {
        [SerializeField] private Vector3 m_Center = Vector3.zero;
        [SerializeField] private float m_Radius = 0.5f;
        [SerializeField] private float m_SuspensionDistance = 0.3f;
        [SerializeField] private float m_Mass = 20f;
        [SerializeField] private float m_WheelDampingRate = 0.25f;
        [SerializeField] private WheelFrictionCurve m_ForwardFriction = WheelFrictionCurve.Make(0.4f, 1f, 0.8f, 0.5f);
        [SerializeField] private WheelFrictionCurve m_SidewaysFriction = WheelFrictionCurve.Make(0.2f, 1f, 0.5f, 0.75f);

        private float motorTorqueField, brakeTorqueField, steerAngleField;
        private float spinAngle;
        private float slipSpeed;   // m/s the wheel's surface runs ahead of the ground

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public float radius { get { return m_Radius; } set { m_Radius = value; } }
        public float suspensionDistance { get { return m_SuspensionDistance; } set { m_SuspensionDistance = value; } }
        public float mass { get { return m_Mass; } set { m_Mass = value; } }
        public float wheelDampingRate { get { return m_WheelDampingRate; } set { m_WheelDampingRate = value; } }
        public WheelFrictionCurve forwardFriction { get { return m_ForwardFriction; } set { m_ForwardFriction = value; } }
        public WheelFrictionCurve sidewaysFriction { get { return m_SidewaysFriction; } set { m_SidewaysFriction = value; } }
        public float motorTorque { get { return motorTorqueField; } set { motorTorqueField = value; } }
        public float brakeTorque { get { return brakeTorqueField; } set { brakeTorqueField = value; } }
        /// <summary>Degrees about the wheel's up axis.</summary>
        public float steerAngle { get { return steerAngleField; } set { steerAngleField = value; } }

        /// <summary>From the body's speed along the wheel plus the wheelspin: v / (2πr) × 60.</summary>
        public float rpm
        {
            get
            {
                Rigidbody body = attachedRigidbody;
                if (body == null || m_Radius <= 0f) return 0f;
                float along = Vector3.Dot(body.GetPointVelocity(WorldCenter), WheelForward) + slipSpeed;
                return along / (2f * Mathf.PI * m_Radius) * 60f;
            }
        }

        public bool isGrounded { get { RaycastHit hit; return FindGround(out hit); } }

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit();
            RaycastHit ground;
            if (!FindGround(out ground)) return false;
            Vector3 forward = WheelForward;
            Vector3 sideways = WheelSideways;
            hit.point = ground.point;
            Rigidbody body = attachedRigidbody;
            if (body != null)
            {
                Vector3 v = body.GetPointVelocity(WorldCenter);
                float along = Vector3.Dot(v, forward);
                float side = Vector3.Dot(v, sideways);
                if (Mathf.Abs(along) + Mathf.Abs(side) > 0.01f) hit.sidewaysSlip = Mathf.Atan2(side, Mathf.Abs(along));
                hit.forwardSlip = slipSpeed / Mathf.Max(Mathf.Abs(along), 1f);
            }
            return true;
        }

        /// <summary>The wheel's center pushed down along the suspension to the ground (or to full extension), steered and spun.</summary>
        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            float travel = m_SuspensionDistance;
            RaycastHit ground;
            if (FindGround(out ground)) travel = Mathf.Clamp(ground.distance - m_Radius, 0f, m_SuspensionDistance);
            pos = WorldCenter - transform.up * travel;
            quat = transform.rotation * Quaternion.Euler(0f, steerAngleField, 0f) * Quaternion.Euler(spinAngle, 0f, 0f);
        }

        private Vector3 WorldCenter { get { return transform.TransformPoint(m_Center); } }
        private Vector3 WheelForward { get { return transform.rotation * Quaternion.Euler(0f, steerAngleField, 0f) * Vector3.forward; } }
        private Vector3 WheelSideways { get { return transform.rotation * Quaternion.Euler(0f, steerAngleField, 0f) * Vector3.right; } }

        // This wheel's share of the body's weight, which a friction curve's extremumValue turns
        // into the most force the ground gives it: 0 off the ground.
        private float Load(Rigidbody body)
        {
            int grounded = 0;
            foreach (WheelCollider w in body.GetComponentsInChildren<WheelCollider>())
                if (w.enabled && w.attachedRigidbody == body && w.isGrounded) grounded++;
            return isGrounded ? body.mass * 9.81f / grounded : 0f;
        }

        private bool FindGround(out RaycastHit hit)
        {
            Rigidbody own = attachedRigidbody;
            return Physics.Cast(new Ray(WorldCenter, -transform.up), out hit, m_Radius + m_SuspensionDistance, Physics.AllLayers, false, own);
        }

        // Before the bodies integrate: the motor pushes the body, up to the forward grip.
        internal void ApplyMotor()
        {
            Rigidbody body = attachedRigidbody;
            if (body == null || body.isKinematic || motorTorqueField == 0f || m_Radius <= 0f || !isGrounded) return;
            float grip = m_ForwardFriction.extremumValue * Load(body);
            body.AddWheelForce(WheelForward * Mathf.Clamp(motorTorqueField / m_Radius, -grip, grip), WorldCenter);
        }

        // After the velocities integrate: the brake takes speed along the wheel, down to zero; the
        // wheel spins up by the motor torque the ground does not take (inertia m r² / 2) and the
        // ground pulls it back, or the brake locks it; the ground takes out the sideways speed at
        // the wheel, its push turning the body about its up axis. Off the ground the grip is 0.
        internal void ApplyGrip(float dt)
        {
            Rigidbody body = attachedRigidbody;
            if (body == null || body.isKinematic || m_Radius <= 0f) return;
            Vector3 forward = WheelForward, side = WheelSideways, point = WorldCenter, up = body.transform.up;
            float load = Load(body), grip = m_ForwardFriction.extremumValue * load, k = 2f / Mathf.Max(m_Mass, 0.01f) * dt;
            float along = Vector3.Dot(body.velocity, forward);
            float change = Mathf.Min(Mathf.Abs(along), Mathf.Min(Mathf.Max(brakeTorqueField, 0f) / m_Radius, grip) / body.mass * dt);
            body.velocity -= forward * (along < 0f ? -change : change);
            slipSpeed = Mathf.MoveTowards(slipSpeed + motorTorqueField / m_Radius * k, 0f, grip * k);
            if (brakeTorqueField / m_Radius > grip) slipSpeed = -Vector3.Dot(body.GetPointVelocity(point), forward);

            float lever = Vector3.Dot(Vector3.Cross(point - body.worldCenterOfMass, side), up);
            float inertia = Mathf.Max(body.inertiaTensor.y, 1e-4f), most = m_SidewaysFriction.extremumValue * load * dt;
            float push = -Vector3.Dot(body.GetPointVelocity(point), side) / (1f / body.mass + lever * lever / inertia);
            push = Mathf.Clamp(push, -most, most);
            body.velocity += side * (push / body.mass);
            body.angularVelocity += up * (lever * push / inertia);
        }

        // After the bodies move: the wheel turns with the speed it reports.
        internal void Spin(float dt)
        {
            spinAngle = Mathf.Repeat(spinAngle + rpm * 6f * dt, 360f);
        }
    }

    // ---- queries and messages ----------------------------------------------------------------
    public struct RaycastHit
    {
        private Vector3 m_Point;
        private float m_Distance;
        private Collider m_Collider;

        public Vector3 point { get { return m_Point; } set { m_Point = value; } }
        public float distance { get { return m_Distance; } set { m_Distance = value; } }
        public Collider collider { get { return m_Collider; } }

        internal RaycastHit(Vector3 point, float distance, Collider collider)
        {
            m_Point = point;
            m_Distance = distance;
            m_Collider = collider;
        }
    }

    /// <summary>What OnCollision* receives: the other collider and its body, seen from the receiver.</summary>
    public class Collision
    {
        private readonly Collider otherCollider;
        private readonly Rigidbody otherBody;

        internal Collision(Collider other, Rigidbody otherBody)
        {
            otherCollider = other;
            this.otherBody = otherBody;
        }

        public Collider collider { get { return otherCollider; } }
        public Rigidbody rigidbody { get { return otherBody; } }
        public GameObject gameObject { get { return otherBody != null ? otherBody.gameObject : otherCollider.gameObject; } }
        public Transform transform { get { return otherBody != null ? otherBody.transform : otherCollider.transform; } }
    }

    public static partial class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        /// <summary>Unity's default: queries hit triggers too.</summary>
        public static bool queriesHitTriggers = true;

        // ---- raycasts ------------------------------------------------------------------------
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { RaycastHit h; return Raycast(origin, direction, out h, maxDistance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            if (direction.sqrMagnitude == 0f) return false;
            return Cast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask, queriesHitTriggers, null);
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers); }

        // Nearest hit along the ray among enabled colliders on active objects (wheel colliders
        // excluded) whose layer is in the mask. A ray starting inside a shape does not hit it.
        internal static bool Cast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, bool hitTriggers, Rigidbody ignoreBody)
        {
            hitInfo = default(RaycastHit);
            bool found = false;
            float best = maxDistance;
            foreach (Collider c in ActiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (!hitTriggers && c.isTrigger) continue;
                if (ignoreBody != null && c.attachedRigidbody == ignoreBody) continue;
                PhysicsShape s;
                if (!c.GetShape(out s)) continue;
                float t;
                if (!RayShape(ray.origin, ray.direction, s, out t) || t > best) continue;
                best = t;
                hitInfo = new RaycastHit(ray.origin + ray.direction * t, t, c);
                found = true;
            }
            return found;
        }

        private static bool RayShape(Vector3 origin, Vector3 dir, PhysicsShape s, out float t)
        {
            t = 0f;
            if (s.isSphere)
            {
                Vector3 m = origin - s.center;
                float c = Vector3.Dot(m, m) - s.radius * s.radius;
                if (c <= 0f) return false;
                float b = Vector3.Dot(m, dir);
                if (b > 0f) return false;
                float disc = b * b - c;
                if (disc < 0f) return false;
                t = -b - Mathf.Sqrt(disc);
                return true;
            }
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            int entryAxis = -1;
            Vector3 rel = origin - s.center;
            for (int i = 0; i < 3; i++)
            {
                Vector3 axis = s.Axis(i);
                float h = s.Half(i);
                float o = Vector3.Dot(rel, axis);
                float d = Vector3.Dot(dir, axis);
                if (Mathf.Abs(d) < 1e-9f)
                {
                    if (o < -h || o > h) return false;
                    continue;
                }
                float t1 = (-h - o) / d, t2 = (h - o) / d;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
                if (t1 > tMin) { tMin = t1; entryAxis = i; }
                if (t2 < tMax) tMax = t2;
                if (tMin > tMax) return false;
            }
            if (entryAxis < 0 || tMin < 0f || tMax < 0f) return false;
            t = tMin;
            return true;
        }

        // ---- overlap tests -------------------------------------------------------------------
        // Whether a and b overlap (touching counts).
        private static bool Overlap(PhysicsShape a, PhysicsShape b)
        {
            if (a.isSphere && b.isSphere) return (a.center - b.center).magnitude <= a.radius + b.radius;
            if (!a.isSphere && b.isSphere) return Overlap(b, a);
            if (a.isSphere) return (a.center - b.ClosestPoint(a.center)).magnitude <= a.radius;
            return BoxBox(a, b);
        }

        // Separating axis test of two oriented boxes: the 3 + 3 face axes and the 9 edge crosses.
        private static bool BoxBox(PhysicsShape a, PhysicsShape b)
        {
            Vector3 between = a.center - b.center;
            for (int k = 0; k < 15; k++)
            {
                Vector3 axis;
                if (k < 3) axis = a.Axis(k);
                else if (k < 6) axis = b.Axis(k - 3);
                else axis = Vector3.Cross(a.Axis((k - 6) / 3), b.Axis((k - 6) % 3));
                float len = axis.magnitude;
                if (len < 1e-5f) continue;
                axis /= len;
                float ra = 0f, rb = 0f;
                for (int i = 0; i < 3; i++)
                {
                    ra += a.Half(i) * Mathf.Abs(Vector3.Dot(a.Axis(i), axis));
                    rb += b.Half(i) * Mathf.Abs(Vector3.Dot(b.Axis(i), axis));
                }
                float dist = Vector3.Dot(between, axis);
                if (ra + rb - Mathf.Abs(dist) < 0f) return false;
            }
            return true;
        }

        // ---- the step ------------------------------------------------------------------------
        private sealed class Pair
        {
            public long key;
            public bool trigger;
            public Collider a, b;
            public Rigidbody bodyA, bodyB;
        }

        private static List<Pair> pairs = new List<Pair>();

        internal static void ResetWorld()
        {
            pairs = new List<Pair>();
            queriesHitTriggers = true;
        }

        private static List<Collider> ActiveColliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (Object o in Host.SceneObjects(typeof(Collider), false))
            {
                Collider c = (Collider)o;
                if (c.enabled && !(c is WheelCollider)) list.Add(c);
            }
            return list;
        }

        /// <summary>One fixed step (Host calls it after FixedUpdate): wheels and forces, bodies, then overlap messages.</summary>
        internal static void Step(float dt)
        {
            List<Rigidbody> bodies = new List<Rigidbody>();
            foreach (Object o in Host.SceneObjects(typeof(Rigidbody), false)) bodies.Add((Rigidbody)o);
            List<WheelCollider> wheels = new List<WheelCollider>();
            foreach (Object o in Host.SceneObjects(typeof(WheelCollider), false))
            {
                WheelCollider w = (WheelCollider)o;
                if (w.enabled) wheels.Add(w);
            }

            if (dt > 0f)
            {
                foreach (WheelCollider w in wheels) w.ApplyMotor();
                foreach (Rigidbody r in bodies) r.IntegrateVelocity(dt);
                foreach (WheelCollider w in wheels) w.ApplyGrip(dt);
                foreach (Rigidbody r in bodies) r.IntegratePosition(dt);
                foreach (WheelCollider w in wheels) w.Spin(dt);
            }

            Contacts();
        }

        private static void Contacts()
        {
            List<Collider> colliders = ActiveColliders();
            int n = colliders.Count;
            PhysicsShape[] shapes = new PhysicsShape[n];
            bool[] hasShape = new bool[n];
            Rigidbody[] owners = new Rigidbody[n];
            for (int i = 0; i < n; i++)
            {
                hasShape[i] = colliders[i].GetShape(out shapes[i]);
                owners[i] = colliders[i].attachedRigidbody;
            }

            List<Pair> current = new List<Pair>();
            for (int i = 0; i < n; i++)
            {
                if (!hasShape[i]) continue;
                for (int j = i + 1; j < n; j++)
                {
                    if (!hasShape[j]) continue;
                    Rigidbody ri = owners[i], rj = owners[j];
                    // Unity's rule: a body on one side at least; the colliders of one body never meet.
                    if (ri == null && rj == null) continue;
                    if (ri != null && ri == rj) continue;
                    int x = i, y = j;
                    if (colliders[x].id > colliders[y].id) { x = j; y = i; }
                    if (!Overlap(shapes[x], shapes[y])) continue;
                    Pair p = new Pair();
                    p.a = colliders[x];
                    p.b = colliders[y];
                    p.bodyA = owners[x];
                    p.bodyB = owners[y];
                    p.key = ((long)p.a.id << 32) | (uint)p.b.id;
                    p.trigger = p.a.isTrigger || p.b.isTrigger;
                    current.Add(p);
                }
            }

            Dictionary<long, Pair> now = new Dictionary<long, Pair>();
            foreach (Pair p in current) now[p.key] = p;
            Dictionary<long, Pair> before = new Dictionary<long, Pair>();
            foreach (Pair p in pairs) before[p.key] = p;

            List<Pair> previous = pairs;
            pairs = current;

            foreach (Pair p in previous)
            {
                Pair q;
                if (!now.TryGetValue(p.key, out q) || q.trigger != p.trigger) Send(p, "Exit");
            }
            foreach (Pair p in current)
            {
                Pair q;
                bool stays = before.TryGetValue(p.key, out q) && q.trigger == p.trigger;
                Send(p, stays ? "Stay" : "Enter");
            }
        }

        private static void Send(Pair p, string phase)
        {
            if (p.trigger)
            {
                string name = "OnTrigger" + phase;
                Deliver(p.a, p.bodyA, name, p.b);
                Deliver(p.b, p.bodyB, name, p.a);
                return;
            }
            string message = "OnCollision" + phase;
            Deliver(p.a, p.bodyA, message, new Collision(p.b, p.bodyB));
            Deliver(p.b, p.bodyB, message, new Collision(p.a, p.bodyA));
        }

        // To every MonoBehaviour (enabled or not, as Unity does) on the collider's object and, when
        // the collider sits below its body, on the body's object; an inactive object gets nothing.
        private static void Deliver(Collider receiver, Rigidbody body, string message, object arg)
        {
            GameObject first = receiver.gameObject;
            Deliver(first, message, arg);
            if (body != null && body.gameObject != first) Deliver(body.gameObject, message, arg);
        }

        private static void Deliver(GameObject go, string message, object arg)
        {
            if (!go || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed) Host.Call(mb, message, arg);
                if (!go.activeInHierarchy) return;
            }
        }
    }
}
