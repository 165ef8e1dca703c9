/*
 * Joins front, the received value and end, fills any {n} placeholders from arg when arg has
 * entries, then raises eventString.
 */
using UnityEngine;
using soltaLix.xEventClass;

namespace soltaLix.OnEvent
{
    public class AddString : MonoBehaviour
    {
        public string front, end;
        public string[] arg;
        public EventString eventString;

        public void OnCall(string value)
        {
            var result = front + value + end;
            if(arg.Length > 0)
                result = string.Format(result, arg);
            eventString.Invoke(result);
        }
    }
}
