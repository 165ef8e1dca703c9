/*
 * Widens the camera's field of view with this object's speed, taken as distance moved per frame
 * over frame time and scaled by 3.6.
 */
using UnityEngine;


public class CamFOV : MonoBehaviour {


    Vector3 lastPos;
    float speed;

    Camera cam;

    void Start() {

        cam = GetComponent<Camera>();
        lastPos = transform.position;

    }

    void Update() {

        speed = (transform.position - lastPos).magnitude / Time.deltaTime;
        lastPos = transform.position;

        speed = speed * 3.6f;

        // Lerp clamps its factor, so speed 50 gives 70 degrees and 100 or more stays at 80.
        cam.fieldOfView = 60f + Mathf.Lerp(0, 20, speed / 100);

    }
}
