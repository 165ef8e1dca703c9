namespace soltaLix.xInput
{
    using UnityEngine;

    // [ PURPOSE ] =======================================================================================
    // A gyroscope input
    // [ RULE ] ==========================================================================================
    // = must be write inside "FixedUpdate()"
    // = for sharing the input to all module
    // = at the beginning, use ".dictionary.Keys" instead of direct assigning use "dictionary[""]="
    // ===================================================================================================

    public class MnInputGyro : Singleton<MnInputGyro>
    {
        // [ data ] ==============================================================
        /// <summary>
        /// The MnInput actions each axis is cached into; an empty one sends nothing.
        /// </summary>
        public string keyX;
        public string keyY;
        public string keyZ;
        /// <summary>
        /// Rotation speed of the device in radians per second around each axis, each clamped to
        /// -1..1 as an input axis is.
        /// </summary>
        [System.NonSerialized]
        public Vector3 valueCurrent;
        // [ loop ] ==============================================================
        protected override void Awake()
        {
            base.Awake();
            // The gyroscope reports nothing until it is switched on.
            Input.gyro.enabled = true;
        }
        private void FixedUpdate()
        {
            Vector3 rate = Input.gyro.rotationRateUnbiased;
            this.valueCurrent.x = Mathf.Clamp(rate.x, -1f, 1f);
            this.valueCurrent.y = Mathf.Clamp(rate.y, -1f, 1f);
            this.valueCurrent.z = Mathf.Clamp(rate.z, -1f, 1f);
            this.SetAxisValue(this.keyX, this.valueCurrent.x);
            this.SetAxisValue(this.keyY, this.valueCurrent.y);
            this.SetAxisValue(this.keyZ, this.valueCurrent.z);
        }
        // [ method ] ============================================================
        private void SetAxisValue(string key, float value)
        {
            // A device at rest is dropped so it does not replace another source's value.
            if (string.IsNullOrEmpty(key) || value == 0) { return; }
            MnInput.KeyCacheValue(key, value);
        }
    }
}
