namespace soltaLix.Tween {
    using UnityEngine;

    /// <summary>
    /// A waypoint: its transform is the pose to reach, and speed multiplies the speed of the leg
    /// that ends here (CamAnimation).
    /// </summary>
    public class TweenPoint : MonoBehaviour {
        public float speed = 1.0f;
    }
}
