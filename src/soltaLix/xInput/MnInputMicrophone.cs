namespace soltaLix.xInput
{
    using UnityEngine;

    // [ PURPOSE ] =======================================================================================
    // A microphone input
    // [ RULE ] ==========================================================================================
    // = must be write inside "FixedUpdate()"
    // = for sharing the input to all module
    // = at the beginning, use ".dictionary.Keys" instead of direct assigning use "dictionary[""]="
    // ===================================================================================================

    public class MnInputMicrophone : Singleton<MnInputMicrophone>
    {
        // [ data ] ==============================================================
        /// <summary>
        /// The MnInput action the level is cached into; empty sends nothing.
        /// </summary>
        public string key;
        public int sampleRate = 44100;
        /// <summary>
        /// How many of the latest samples the level is the peak of.
        /// </summary>
        public int sampleWindow = 128;
        /// <summary>
        /// Loudness of the latest samples, 0 (silence) to 1 (full scale).
        /// </summary>
        [System.NonSerialized]
        public float valueCurrent;
        // [ loop ] ==============================================================
        private AudioClip clip;
        private float[] samples;
        private void Start()
        {
            // The default device records into a one-second looping clip.
            this.samples = new float[this.sampleWindow];
            this.clip = Microphone.Start(null, true, 1, this.sampleRate);
        }
        private void FixedUpdate()
        {
            this.valueCurrent = this.Level();
            this.SetAxisValue(this.key, this.valueCurrent);
        }
        private void OnDestroy()
        {
            if (this.clip != null) { Microphone.End(null); }
        }
        // [ method ] ============================================================
        private float Level()
        {
            if (this.clip == null) { return 0f; }
            // The window ends at the recording head; right after the clip wraps there are not
            // enough samples behind it yet, so the last level is kept.
            int offset = Microphone.GetPosition(null) - this.sampleWindow;
            if (offset < 0) { return this.valueCurrent; }
            this.clip.GetData(this.samples, offset);
            float peak = 0f;
            for (int i = 0; i < this.samples.Length; i++)
            {
                float value = Mathf.Abs(this.samples[i]);
                if (value > peak) { peak = value; }
            }
            return Mathf.Clamp01(peak);
        }
        private void SetAxisValue(string key, float value)
        {
            // Silence is dropped so it does not replace another source's value, as in MnInputUnity.
            if (string.IsNullOrEmpty(key) || value == 0) { return; }
            MnInput.KeyCacheValue(key, value);
        }
    }
}
