/*
 * Toggle for the saved Music setting: it shows the checkmark only when Music equals 1 and
 * broadcasts the matching level under "MasterMusic".
 */
using UnityEngine;

namespace soltaLix.xProject
{
    [System.Obsolete("OnStringFloat > SettingsOnMusic", false)]
    public class ToggleMusic : MonoBehaviour
    {
        public GameObject checkmark;

        private void OnEnable()
        {
            Refresh();
        }
        public void Refresh()
        {
            checkmark.SetActive(Singleton<MnSave>.ins.settings.Music == 1f);
            Messenger<float>.Broadcast("MasterMusic", Singleton<MnSave>.ins.settings.Music == 1f ? 0f : -80f);
        }

        public void OnClick()
        {
            // Any value other than exactly 1 counts as off, so the next click sets it to 1.
            Singleton<MnSave>.ins.settings.Music = Singleton<MnSave>.ins.settings.Music == 1f ? 0 : 1;
            Refresh();
        }
    }
}
