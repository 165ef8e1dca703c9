/*
 * Keeps one integer in PlayerPrefs under key: Get loads it, falls back to the current field value,
 * and raises eventInt, while Set stores it and saves to disk at once.
 */
using UnityEngine;
using soltaLix.xEventClass;

namespace soltaLix.Tool
{
    public class PlayerPrefsInt : MonoBehaviour {
        public string key;
        public int value;
        public EventInt eventInt;

        public void Get() {
            this.value = PlayerPrefs.GetInt(key, this.value);
            this.eventInt.Invoke(this.value);
        }
        public void Set(int value) {
            this.value = value;
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }
    }
}
