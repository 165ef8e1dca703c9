/*
 * Drives a third-person chase camera that trails the target, using yaw and height damping, a
 * speed-based field of view and a small roll. Update smooths the field of view toward
 * targetFieldOfView, and TPS sets that target every LateUpdate, so the lens lags the speed by a
 * few frames. TPS rebuilds the position from the target each frame. Only the yaw and the height
 * carry over between frames. The pivot child is eased toward collisionPos and collisionRot, which
 * decay to zero and identity.
 */
using UnityEngine;

[AddComponentMenu("BoneCracker Games/Realistic Car Controller/Camera/Main Camera")]
public class RccCamera : MonoBehaviour {

    public soltaLix.xTransformBody xRigid;

    public Transform target;

    Vector3 targetPosition = Vector3.zero;

    public float distance = 6.0f;
    public float height = 2.0f;
    float heightDamping = 5.0f;
    float rotationDamping = 3.0f;

    public Camera cam;
    public float targetFieldOfView = 60f;
    public float minimumFOV = 55f;
    public float maximumFOV = 70f;

    public GameObject pivot;
    GameObject boundCenter;
    public float maximumTilt = 15f;
    float tiltAngle;

    float speed;

    Vector3 localVector;
    Vector3 collisionPos;
    Quaternion collisionRot;

    float index;

    void Update()
    {
        // Multiplying by 3.6 turns metres per second into kilometres per hour.
        speed = Mathf.Lerp(speed, xRigid.velocity.magnitude * 3.6f, Time.deltaTime * 0.5f);

        if (index > 0)
            index -= Time.deltaTime * 5f;

        cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, targetFieldOfView, Time.deltaTime * 3f);
    }

    void LateUpdate()
    {
        TPS();
    }

    private void OnDisable()
    {
        // Leaves the camera at the default 60 degrees when this component stops steering it.
        cam.fieldOfView = 60;
    }

    void TPS()
    {
        // Unparenting keeps a moving parent from adding its own motion to the world position set
        // below.
        if (transform.parent != null)
            transform.SetParent(null);

        // On the first call targetPosition is still zero, so the camera starts distance units
        // behind the target along its own current facing.
        if (targetPosition == Vector3.zero) {
            targetPosition = target.position;
            targetPosition -= transform.rotation * Vector3.forward * distance;
            transform.position = targetPosition;
        }

        speed = xRigid.velocityLocal.z * 5.6f;

        // Lerp clamps its factor, so the base runs from 55 at speed 0 to 70 at 150 or more;
        // 5·cos(0) adds 5, giving 60 at rest.
        targetFieldOfView = Mathf.Lerp(minimumFOV, maximumFOV, speed / 150f) + 5f * Mathf.Cos(1f * index);
        // The int cast truncates, so the roll target is ±maximumTilt only when sideways velocity
        // reaches ±1, and 0 otherwise.
        tiltAngle = Mathf.Lerp(tiltAngle, maximumTilt * (int)Mathf.Clamp((-xRigid.velocityLocal.x), -1f, 1f), .01f);

        float _wantedRotationAngle = target.eulerAngles.y;
        float _wantedHeight = target.position.y + height;
        float _currentRotationAngle = transform.eulerAngles.y;
        float _currentHeight = transform.position.y;
        // The factor reaches 1 at about 13.3 m/s, giving full damping of 3; at rest it is 0, so
        // the yaw stops following.
        rotationDamping = Mathf.Lerp(0, 3, xRigid.velocity.magnitude * 3f / 40f);

        _currentRotationAngle = Mathf.LerpAngle(_currentRotationAngle, _wantedRotationAngle, rotationDamping * Time.deltaTime);
        // The height offset sinks 0.5 below the wanted height at speed 0 and reaches 0 at speed 20
        // or more.
        _currentHeight = Mathf.Lerp(_currentHeight, _wantedHeight + Mathf.Lerp(-.5f, 0f, speed / 20f), heightDamping * Time.deltaTime);

        Quaternion currentRotation = Quaternion.Euler(0, _currentRotationAngle, 0);

        transform.position = target.position;
        transform.position -= currentRotation * Vector3.forward * distance;

        // The horizontal offset stays exactly distance; only the height is taken from the damped
        // value.
        transform.position = new Vector3(transform.position.x, _currentHeight, transform.position.z);
        transform.LookAt(new Vector3(target.position.x, target.position.y + 1f, target.position.z));
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, Mathf.Clamp(tiltAngle, -15f, 15f));

        collisionPos = Vector3.Lerp(collisionPos, Vector3.zero, Time.deltaTime * 5f);
        collisionRot = Quaternion.Lerp(collisionRot, Quaternion.identity, Time.deltaTime * 5f);

        pivot.transform.localPosition = Vector3.Lerp(pivot.transform.localPosition, collisionPos,  Time.deltaTime * 5f);
        pivot.transform.localRotation = Quaternion.Lerp(pivot.transform.localRotation, collisionRot,  Time.deltaTime * 5f);
    }
}
