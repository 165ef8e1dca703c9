/*
 * Loads level 3 with true on every call. The first call also stores xDemo = 1 and logs a warning.
 */
namespace soltaLix.xProject {
    using UnityEngine;

    public class ButtonDemoLevel : MonoBehaviour {
        public void Call() {
            // Any stored value other than 1, including a missing key, counts as the first call.
            bool value = PlayerPrefs.GetInt("xDemo", 0) == 1;

            if (value)
                MnLoader.ins.LoadLevel(3, true);
            else {
                PlayerPrefs.SetInt("xDemo", 1);
                Debug.LogWarning("Open Demo Scene!!!");
                MnLoader.ins.LoadLevel(3, true);
            }
        }
    }
}
