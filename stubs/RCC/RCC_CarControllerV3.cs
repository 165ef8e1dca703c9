// Stand-in for Realistic Car Controller (RCC_CarControllerV3): a small working car controller.
// Its inputs move the car's Rigidbody each physics step: gas pushes along transform.forward with
// engineTorque, brake and handbrake slow it down, steer yaws it by steerAngle (scaled up with
// speed), the tyres hold it on its heading, and it never passes maxspeed. speed is km/h and
// engineRPM follows speed between minEngineRPM and maxEngineRPM. It also carries the lights, the
// indicators (indicatorTimer cycles 0..1 each second) and onCrash, raised by each collision.
using System;
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public enum IndicatorsOn { Off, Right, Left, All }

    /// <summary>Torque at the wheels that gives 1 m/s² (a car of about 1400 kg on 0.35 m wheels).</summary>
    private const float TorquePerAcceleration = 500f;
    /// <summary>Rolling resistance and drag when no gas is given, in m/s².</summary>
    private const float CoastDeceleration = 0.5f;
    /// <summary>Forward speed (m/s) from which steering turns at the full steerAngle per second.</summary>
    private const float SteerFullSpeed = 5f;

    /// <summary>When false the driver's inputs are ignored and the handbrake holds the car.</summary>
    public bool canControl = true;

    [Header("Engine")]
    public float maxspeed = 220f;
    public float engineTorque = 2000f;
    public float brakeTorque = 2000f;
    public float handbrakeTorque = 3000f;
    public float minEngineRPM = 1000f;
    public float maxEngineRPM = 7000f;

    [Header("Steering")]
    /// <summary>Degrees per second the car turns at full steer once it moves at SteerFullSpeed or more.</summary>
    public float steerAngle = 40f;

    [HideInInspector] public float gasInput;
    [HideInInspector] public float brakeInput;
    [HideInInspector] public float steerInput;
    [HideInInspector] public float handbrakeInput;

    /// <summary>Speed in km/h (rigidbody speed × 3.6).</summary>
    [HideInInspector] public float speed;
    [HideInInspector] public float engineRPM;

    [Header("Lights")]
    public bool lowBeamHeadLightsOn;
    public bool highBeamHeadLightsOn;
    public IndicatorsOn indicatorsOn = IndicatorsOn.Off;
    /// <summary>Runs from 0 to 1 over each second; the indicators are lit in its first half.</summary>
    [HideInInspector] public float indicatorTimer;

    /// <summary>Raised on each collision the car body enters.</summary>
    public event Action onCrash;

    private Rigidbody rigid;

    private void Awake()
    {
        rigid = GetComponent<Rigidbody>();
        engineRPM = minEngineRPM;
    }

    private void Update()
    {
        indicatorTimer += Time.deltaTime;
        if (indicatorTimer >= 1f) indicatorTimer -= Mathf.Floor(indicatorTimer);
        Measure();
    }

    private void FixedUpdate()
    {
        if (rigid == null) rigid = GetComponent<Rigidbody>();
        if (rigid == null) return;
        Measure();

        float dt = Time.fixedDeltaTime;
        if (dt <= 0f || rigid.isKinematic) return;

        float gas = canControl ? Mathf.Clamp01(gasInput) : 0f;
        float brake = canControl ? Mathf.Clamp01(brakeInput) : 0f;
        float steer = canControl ? Mathf.Clamp(steerInput, -1f, 1f) : 0f;
        float handbrake = canControl ? Mathf.Clamp01(handbrakeInput) : 1f;

        Vector3 velocity = rigid.velocity;
        float forwardSpeed = Vector3.Dot(velocity, transform.forward);

        // Steering: yaw about the car's up axis, the velocity turning with the body. Backwards the
        // turn is mirrored, standing still there is none.
        float yaw = steer * steerAngle * Mathf.Clamp01(Mathf.Abs(forwardSpeed) / SteerFullSpeed) * Mathf.Sign(forwardSpeed) * dt;
        if (yaw != 0f)
        {
            Quaternion turn = Quaternion.AngleAxis(yaw, transform.up);
            transform.rotation = turn * transform.rotation;
            velocity = turn * velocity;
            rigid.velocity = velocity;
        }
        Vector3 forward = transform.forward;
        forwardSpeed = Vector3.Dot(velocity, forward);

        // Along the heading: the engine up to maxspeed, then brakes, handbrake and rolling
        // resistance, which slow the car down to a stop but never push it backwards.
        float maxSpeedMs = maxspeed / 3.6f;
        float dv = 0f;
        if (gas > 0f && forwardSpeed < maxSpeedMs)
        {
            dv = Mathf.Min(gas * engineTorque / TorquePerAcceleration * dt, maxSpeedMs - forwardSpeed);
        }
        // The brakes work on all four wheels (twice the wheels the engine drives), the handbrake
        // on the rear two.
        float deceleration = (2f * brake * brakeTorque + handbrake * handbrakeTorque) / TorquePerAcceleration;
        if (gas <= 0f) deceleration += CoastDeceleration;
        float moving = forwardSpeed + dv;
        dv -= Mathf.Sign(moving) * Mathf.Min(deceleration * dt, Mathf.Abs(moving));

        // Across the heading: the tyres grip, so sideways sliding is taken away.
        Vector3 up = transform.up;
        Vector3 sideways = velocity - forward * forwardSpeed - up * Vector3.Dot(velocity, up);

        Vector3 change = forward * dv - sideways;
        if (change != Vector3.zero)
        {
            rigid.AddForce(change * (rigid.mass / dt));
        }
    }

    private void Measure()
    {
        if (rigid == null) return;
        speed = rigid.velocity.magnitude * 3.6f;
        float ratio = maxspeed > 0f ? Mathf.Clamp01(speed / maxspeed) : 0f;
        engineRPM = Mathf.Lerp(minEngineRPM, maxEngineRPM, ratio);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (onCrash != null) onCrash();
    }
}
