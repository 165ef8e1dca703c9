namespace soltaLix.xInput
{
    using UnityEngine;

    // [ PURPOSE ] =======================================================================================
    // An unity input
    // [ RULE ] ==========================================================================================
    // = must be write inside "FixedUpdate()"
    // = for sharing the input to all module
    // = at the beginning, use ".dictionary.Keys" instead of direct assigning use "dictionary[""]="
    // ===================================================================================================

    public class MnInputUnity : Singleton<MnInputUnity>
    {
        // [ data ] ==============================================================
        public string[] array;
        // [ loop ] ==============================================================
        private float valueTemp;
        // [ method ] ============================================================
        private void FixedUpdate()
        {
            // Every name must be an axis in the Input Manager, or Input.GetAxis throws. Each name
            // must also be a key in MnInput.
            for (int i = 0; i < array.Length; i++) { this.SetAxisValue(this.array[i], Input.GetAxis(this.array[i])); }
        }
        // [ method ] ============================================================
        private void SetAxisValue(string key, float value)
        {
            // A resting axis is dropped so it does not replace a touch value. Smoothed axes still
            // pass small nonzero values while settling.
            if(value == 0) { return; }
            MnInput.KeyCacheValue(key, value);
        }
    }
}
