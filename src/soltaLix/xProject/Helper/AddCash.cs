/*
 * Passes an amount to MnPlayer.ins.AddCash with this component's popup flag and delay, so events
 * can grant cash.
 */
namespace soltaLix.xProject.Helper {
    using UnityEngine;

    public class AddCash : MonoBehaviour {
        public float delay;
        public bool isPopup = true;

        public void Add(int value) {
            MnPlayer.ins.AddCash(value, isPopup, delay);
        }
    }
}
