/*
 * While registered, mirrors the profile name into onCondition. It subscribes to SvProfile.onName
 * and immediately pushes the current name from MnSave, so listeners start in sync.
 */
using UnityEngine;
using soltaLix.xEvent;
using soltaLix.Save;

namespace soltaLix
{
    public class OnProfileName : BaseRegister
    {
        public EventString onCondition;

        private void OnCall(string value)
        {
            onCondition.Invoke(value);
        }

        protected override bool Register(bool value)
        {
            if (value)
            {
                SvProfile.onName += OnCall;
                OnCall(Singleton<MnSave>.ins.profile.Name);
            }
            else
                SvProfile.onName -= OnCall;
            return value;
        }
    }
}
