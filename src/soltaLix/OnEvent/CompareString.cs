/*
 * Checks an incoming string for an exact, case-sensitive ordinal match with valueCompare. It
 * reports the result as a bool and as one of two events.
 */
using UnityEngine;
using soltaLix.xEventClass;

namespace soltaLix.OnEvent
{
    public class CompareString : BaseRegister
    {
        public string valueCompare;
        public EventBool eventBool;
        public EventUnity eventTrue, eventFalse;

        private bool Compare(string value)
        {
            // Two null strings also count as equal here.
            if (value == valueCompare)
                return true;
            return false;
        }

        public void OnCall(string value)
        {
            bool isTrue = Compare(value);
            eventBool.Invoke(isTrue);
            if (isTrue) eventTrue.Invoke(); else eventFalse.Invoke();
        }
    }
}
