/*
 * Checks an incoming int against valueCompare and raises eventBool plus eventTrue or eventFalse. A
 * value passes if any enabled flag's test holds.
 */
using UnityEngine;
using soltaLix.xEventClass;

namespace soltaLix.OnEvent
{
    public class CompareInt : BaseRegister
    {
        public int valueCompare;
        public bool isEqual;
        public bool isLess;
        public bool isGreat;
        public EventBool eventBool;
        public EventUnity eventTrue, eventFalse;

        private bool Compare(int value)
        {
            // Flags combine as OR: with isEqual and isLess set and valueCompare 5, inputs 4 and 5
            // pass and 6 fails.
            if (isEqual && value == valueCompare)
                return true;
            if (isLess && value < valueCompare)
                return true;
            if (isGreat && value > valueCompare)
                return true;
            return false;
        }

        public void OnCall(int value)
        {
            bool isTrue = Compare(value);
            eventBool.Invoke(isTrue);
            if (isTrue) eventTrue.Invoke(); else eventFalse.Invoke();
        }
    }
}
