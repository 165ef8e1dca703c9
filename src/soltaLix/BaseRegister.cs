using UnityEngine;

namespace soltaLix
{
    /// <summary>
    /// Registers while enabled: OnEnable calls Register(true) and OnDisable Register(false). The
    /// IsRegister guard keeps repeated calls from adding or removing twice.
    /// </summary>
    public class BaseRegister : MonoBehaviour
    {
        private bool isRegister;

        /// <summary>
        /// True between a successful Register(true) and the next Register(false).
        /// </summary>
        public bool IsRegister
        {
            get { return isRegister; }
        }

        private void OnEnable()
        {
            RegisterBase(true);
        }

        private void OnDisable()
        {
            RegisterBase(false);
        }

        private void RegisterBase(bool value)
        {
            if (isRegister == value)
                return;
            // The override returns the state it reached, which becomes IsRegister.
            isRegister = Register(value);
        }

        /// <summary>
        /// Subclasses subscribe on true and unsubscribe on false; the base has nothing to hook
        /// and returns the requested state.
        /// </summary>
        protected virtual bool Register(bool value)
        {
            return value;
        }
    }
}
