/*
 * Master input store: each FixedUpdate calls Consume on every entry, which for a KeyValue moves
 * cache_ into value_ and clears cache_. Sources write through KeyCacheValue during their own fixed
 * step, and readers get value_ through KeyGetValue, so a reading lags its source by zero or one
 * fixed step, depending on script order.
 */
namespace soltaLix
{
    using System.Linq;
    using UnityEngine;
    using soltaLix.xInput;
    using soltaLix.xKeyValue;
    using static soltaLix.MnInput;

    // [ PURPOSE ] =======================================================================================
    // A master input
    // [ RULE ] ==========================================================================================
    // = must be write inside "FixedUpdate()"
    // = for sharing the input to all module
    // = at the beginning, use ".dictionary.Keys" instead of direct assigning use "dictionary[""]="
    // ===================================================================================================

    public class MnInput : Singleton<MnInput>
    {
        // [ data ] ==============================================================
        public bool useMost = false;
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
                var entry = this.stringFloat.dictionary.ElementAt(i);
                entry.Value.Consume();
            }
        }
        // [ static ] ============================================================
        public static float KeyGetValue(string key)
        {
            return Singleton<MnInput>.ins.stringFloat.dictionary[key].value_;
        }
        public static void KeyCacheValue(string key, float value)
        {
            // With useMost, the larger magnitude wins within a step: a cache of 0.8 ignores -0.5
            // but takes -0.9, and a tie replaces it; otherwise the last writer wins.
            if (Singleton<MnInput>.ins.useMost == true && Mathf.Abs(Singleton<MnInput>.ins.stringFloat.dictionary[key].cache_) > Mathf.Abs(value)) { return; }
            Singleton<MnInput>.ins.stringFloat.dictionary[key].cache_ = value;
        }
    }
}
