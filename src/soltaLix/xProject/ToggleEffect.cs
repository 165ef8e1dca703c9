/*
 * Toggle for the saved Effect setting: it shows the checkmark only when Effect equals 1 and
 * broadcasts the matching level under "MasterEffect".
 */
using UnityEngine;

namespace soltaLix.xProject
{
    [System.Obsolete("OnStringFloat > SettingsOnEffect", false)]
    public class ToggleEffect : MonoBehaviour
    {
        public GameObject checkmark;

        private void OnEnable()
        {
            Refresh();
        }
        public void Refresh()
        {
            checkmark.SetActive(Singleton<MnSave>.ins.settings.Effect == 1f);
            Messenger<float>.Broadcast("MasterEffect", Singleton<MnSave>.ins.settings.Effect == 1f ? 0f : -80f);
        }

        public void OnClick()
        {
            // Any value other than exactly 1 counts as off, so the next click sets it to 1.
            Singleton<MnSave>.ins.settings.Effect = Singleton<MnSave>.ins.settings.Effect == 1f ? 0 : 1;
            Refresh();
        }
    }
}
