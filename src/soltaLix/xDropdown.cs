/*
 * Selects dropdown options by index, or by a string key that stringByte maps to an index; Awake
 * initialises that mapping.
 */
using UnityEngine;
using UnityEngine.UI;
using soltaLix.xDictionary;

namespace soltaLix
{
    public class xDropdown : MonoBehaviour
    {
        public Dropdown target;
        public int valueCurrent;
        public StringByte stringByte;

        void Awake()
        {
            stringByte.Init();
        }

        public void Select(int value)
        {
            target.value = value;
            // Reads target.value back, so valueCurrent holds whatever the dropdown accepted.
            valueCurrent = target.value;
        }

        public void Select(string key)
        {
            Select((int)stringByte.dictionary[key].value_);
        }
    }
}
