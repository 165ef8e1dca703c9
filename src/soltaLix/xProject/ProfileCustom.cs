/*
 * Mirrors the Facebook profile's name and texture into the saved profile while this object exists,
 * subscribing to the profile's refresh event on Start and unsubscribing on destroy.
 */
using UnityEngine;
using soltaLix.xProject;

namespace soltaLix.xProject
{
    public class ProfileCustom : MonoBehaviour
    {
        bool isRegistered;

        // ============== BUILT IN ==============

        private void Start()
        {
            Register(true);
        }

        private void OnDestroy()
        {
            Register(false);
        }

        // ============== EVENTS ==============

        void OnRefresh()
        {
            Singleton<MnSave>.ins.profile.Name = Singleton<MnFacebook>.ins.profile.name;
            Singleton<MnSave>.ins.profile.Texture = Singleton<MnFacebook>.ins.profile.texture;
        }

        // ============== METHOD ==============

        void Register(bool value)
        {
            // The flag makes repeated calls harmless, so the handler is never added twice or
            // removed when it was not added.
            if (isRegistered == value)
            {
                return;
            }

            isRegistered = value;

            if (value)
            {
                Singleton<MnFacebook>.ins.profile.onRefresh += OnRefresh;

                // Copies at once, so the saved profile is current without waiting for the next
                // refresh event.
                OnRefresh();
            }
            else
            {
                Singleton<MnFacebook>.ins.profile.onRefresh -= OnRefresh;
            }
        }
    }
}
