using UnityEngine;
using UnityEngine.Events;

using soltaLix.xEvent;

namespace soltaLix.libAdvert
{
    /// <summary>
    /// One advert placement (a rewarded video, for example). A subclass ties it to an SDK: it
    /// subscribes in Register and reports back through the *Base methods; the scene wires the
    /// events (a button shown while loaded, a reward paid on onReward).
    /// </summary>
    public class AdvertBase : MonoBehaviour
    {
        /// <summary>
        /// Raised with true when an advert is ready and with false when it is used or failed.
        /// </summary>
        public EventBool onLoad = new EventBool();
        public UnityEvent onClose = new UnityEvent();
        public UnityEvent onReward = new UnityEvent();

        [System.NonSerialized]
        public bool isLoaded;

        /// <summary>
        /// Listens while enabled, as the BaseRegister components do, and asks for an advert when
        /// none is ready.
        /// </summary>
        private void OnEnable()
        {
            Register(true);
            if (!isLoaded)
                Load();
        }

        private void OnDisable()
        {
            Register(false);
        }

        protected virtual void Register(bool value) { }
        protected virtual void Load() { }
        protected virtual void Show() { }

        /// <summary>
        /// For a button: shows the advert when one is ready; the advert is used up at once.
        /// </summary>
        public void ShowAdvert()
        {
            if (!isLoaded)
                return;
            SetLoadedBase(false);
            Show();
        }

        protected void SetLoadedBase(bool value)
        {
            isLoaded = value;
            onLoad.Invoke(value);
        }

        protected void OnLoadFailBase()
        {
            SetLoadedBase(false);
        }

        /// <summary>
        /// A closed advert is gone, so the next one is asked for.
        /// </summary>
        protected void OnCloseBase()
        {
            onClose.Invoke();
            Load();
        }

        protected void OnRewardBase()
        {
            onReward.Invoke();
        }
    }
}
