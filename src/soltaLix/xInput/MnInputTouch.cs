/*
 * Touch input store whose values are written by the static Set and Add, then handed to MnInput.
 * Each fixed step, every non-zero value_ is sent to MnInput.KeyCacheValue under the entry's key_,
 * not the dictionary key. Nothing here clears value_, so a held value is forwarded on every step
 * until it is Set back to 0.
 */
namespace soltaLix.xInput
{
    using System.Linq;
    using UnityEngine;
    using soltaLix.xKeyValue;

    // [ PURPOSE ] =======================================================================================
    // An touch input
    // [ RULE ] ==========================================================================================
    // = must be write inside "FixedUpdate()"
    // = for sharing the input to all module
    // = at the beginning, use ".dictionary.Keys" instead of direct assigning use "dictionary[""]="
    // ===================================================================================================

    public class MnInputTouch : Singleton <MnInputTouch>
    {
		// [ data ] ==============================================================
		public xDictionary.StringFloat stringFloat;
		// [ loop ] ==============================================================
		protected override void Awake() 
        {
            base.Awake();
            this.stringFloat.Init();
        }
        private void FixedUpdate()
        {
            for (int i = 0; i < this.stringFloat.dictionary.Keys.Count; i++)
            {
                var entry = this.stringFloat.dictionary.ElementAt(i).Value;
                this.SetAxisValue(entry.key_, entry.value_);
            }
        }
        // [ static ] ============================================================
        public static void Set(string key, float value)
        {
            Singleton<MnInputTouch>.ins.stringFloat.dictionary[key].value_ = value;
        }
        public static void Add(string key, float value)
        {
            // Accumulates: starting from 0, two Add calls of 0.25 leave 0.5.
            Singleton<MnInputTouch>.ins.stringFloat.dictionary[key].value_ += value;
        }
        // [ method ] ============================================================
        private void SetAxisValue(string key, float value)
        {
            // Skipping 0 keeps an idle touch from overwriting another source's cached value when
            // useMost is off.
            if (value == 0) { return; }
            MnInput.KeyCacheValue(key, value);
        }
    }
}
