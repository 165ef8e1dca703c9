/*
 * Tests an incoming byte against valueCompare using whichever of the equal, less and greater flags
 * are set. It then reports the result both as a bool event and as one of two plain events.
 */
using UnityEngine;
using soltaLix.xEventClass;

namespace soltaLix.OnEvent
{
    public class CompareByte : BaseRegister
    {
        public byte valueCompare;
        public bool isEqual;
        public bool isLess;
        public bool isGreat;
        public EventBool eventBool;
        public EventUnity eventTrue, eventFalse;

        private bool Compare(byte value)
        {
            if (isEqual && value == valueCompare)
                return true;
            if (isLess && value < valueCompare)
                return true;
            if (isGreat && value > valueCompare)
                return true;
            // With no flag set, every value fails and eventFalse fires.
            return false;
        }

        public void OnCall(byte value)
        {
            bool isTrue = Compare(value);
            eventBool.Invoke(isTrue);
            if (isTrue) eventTrue.Invoke(); else eventFalse.Invoke();
        }
    }
}
