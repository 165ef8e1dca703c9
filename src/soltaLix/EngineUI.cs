/*
 * Component holding an RPM needle transform and a private smoothed angle.
 */
namespace soltaLix {
    using UnityEngine;

    public class EngineUI : MonoBehaviour {
      public Transform rpmNeedle;

      float smoothAngle;


    }
}
