/*
 * Converts a byte, int or float to text using the shared format string and forwards it through
 * eventString.
 */
using UnityEngine;
using soltaLix.xEventClass;

namespace soltaLix.OnEvent
{
    public class ToString : MonoBehaviour
    {
        /// <summary>
        /// F0 means fixed-point with no decimals, so 3.7f becomes "4".
        /// </summary>
        public string format = "F0";
        public EventString eventString;

        public void FromByte(byte value)
        {
            eventString.Invoke(value.ToString(format));
        }

        public void FromInt(int value)
        {
            eventString.Invoke(value.ToString(format));
        }

        public void FromFloat(float value)
        {
            eventString.Invoke(value.ToString(format));
        }
    }
}
