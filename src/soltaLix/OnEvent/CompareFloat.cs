/*
 * Tests an incoming float against valueCompare with the enabled equal, less and greater flags. It
 * reports the outcome through eventBool and then through eventTrue or eventFalse.
 */
using UnityEngine;
using soltaLix.xEventClass;

namespace soltaLix.OnEvent
{
    public class CompareFloat : BaseRegister
    {
        public float valueCompare;
        public bool isEqual;
        public bool isLess;
        public bool isGreat;
        public EventBool eventBool;
        public EventUnity eventTrue, eventFalse;

        private bool Compare(float value)
        {
            // Exact float equality, so values that differ only by rounding error do not match.
            if (isEqual && value == valueCompare)
                return true;
            if (isLess && value < valueCompare)
                return true;
            if (isGreat && value > valueCompare)
                return true;
            return false;
        }

        public void OnCall(float value)
        {
            bool isTrue = Compare(value);
            eventBool.Invoke(isTrue);
            if (isTrue) eventTrue.Invoke(); else eventFalse.Invoke();
        }
    }
}
