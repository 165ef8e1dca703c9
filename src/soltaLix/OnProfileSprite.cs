/*
 * While registered, forwards the profile sprite to onCondition. It does this on each
 * SvProfile.onSprite call and once at registration.
 */
using UnityEngine;
using soltaLix.xEvent;
using soltaLix.Save;

namespace soltaLix
{
    public class OnProfileSprite : BaseRegister
    {
        public EventSprite onCondition;

        private void OnCall(Sprite value)
        {
            onCondition.Invoke(value);
        }

        protected override bool Register(bool value)
        {
            if (value)
            {
                SvProfile.onSprite += OnCall;
                // Pushes the current sprite now, so listeners need not wait for the next onSprite
                // call.
                OnCall(Singleton<MnSave>.ins.profile.Sprite);
            }
            else
                SvProfile.onSprite -= OnCall;
            return value;
        }
    }
}
