/*
 * On start, copies this component's distance and height onto the RccCamera at the camera manager's
 * first point.
 */
using UnityEngine;

namespace soltaLix.xProject
{
    public class CameraCustom : MonoBehaviour
    {

        public float distance = 4;
        public float height = 2.5f;

        void Start()
        {
            SetOuterCam();
        }

        void SetOuterCam()
        {
            RccCamera cam = Singleton<MnCamera>.ins.point[0].GetComponent<RccCamera>();
            cam.distance = distance;
            cam.height = height;
        }
    }
}
