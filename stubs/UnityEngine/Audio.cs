// Stand-in for UnityEngine (engine): audio as state. AudioSource keeps its settings and a play
// position that runs with the frame clock (real time, scaled by pitch, as audio ignores timeScale);
// AudioClip holds sample data; Microphone records into a clip whose samples the host feeds;
// UnityEngine.Audio.AudioMixer stores exposed parameters. No sound is made.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Sample frames of one or more interleaved channels.</summary>
    public sealed class AudioClip : Object
    {
        [SerializeField] private int m_Samples;
        [SerializeField] private int m_Channels = 1;
        [SerializeField] private int m_Frequency = 44100;
        [SerializeField] private float[] m_Data = new float[0];

        private AudioClip() { }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            if (lengthSamples <= 0) throw new ArgumentException("Length of created clip must be larger than 0");
            if (channels <= 0) throw new ArgumentException("Number of channels in created clip must be greater than 0");
            if (frequency <= 0) throw new ArgumentException("Frequency in created clip must be greater than 0");
            return new AudioClip { name = name, m_Samples = lengthSamples, m_Channels = channels, m_Frequency = frequency, m_Data = new float[lengthSamples * channels] };
        }

        /// <summary>Sample frames (per channel).</summary>
        public int samples { get { return m_Samples; } }
        /// <summary>Seconds.</summary>
        public float length { get { return (float)m_Samples / m_Frequency; } }

        /// <summary>Fills data from sample frame offsetSamples on, wrapping around the clip's end.</summary>
        public bool GetData(float[] data, int offsetSamples)
        {
            if (data == null || m_Data.Length == 0) return false;
            int start = (((offsetSamples % m_Samples) + m_Samples) % m_Samples) * m_Channels;
            for (int i = 0; i < data.Length; i++) data[i] = m_Data[(start + i) % m_Data.Length];
            return true;
        }

        /// <summary>Writes data from sample frame offsetSamples on, wrapping around the clip's end.</summary>
        public bool SetData(float[] data, int offsetSamples)
        {
            if (data == null || m_Data.Length == 0) return false;
            int start = (((offsetSamples % m_Samples) + m_Samples) % m_Samples) * m_Channels;
            for (int i = 0; i < data.Length; i++) m_Data[(start + i) % m_Data.Length] = data[i];
            return true;
        }
    }

    /// <summary>
    /// Play starts the clip from its beginning; the clip stops by itself once its length (over
    /// pitch) has passed on the frame clock. A source that is disabled or on an inactive object
    /// does not play.
    /// </summary>
    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_audioClip;
        [SerializeField] private float m_Volume = 1f;
        [SerializeField] private float m_Pitch = 1f;

        private bool playing;
        private float position;   // seconds into the clip at anchor
        private float anchor;     // Time.realtimeSinceStartup when position was taken

        public AudioClip clip { get { return m_audioClip; } set { m_audioClip = value; } }
        /// <summary>0..1, clamped.</summary>
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        /// <summary>-3..3, clamped.</summary>
        public float pitch { get { return m_Pitch; } set { Advance(); m_Pitch = Mathf.Clamp(value, -3f, 3f); } }

        // Brings position up to now and ends a finished clip.
        private void Advance()
        {
            float now = Time.realtimeSinceStartup;
            if (playing)
            {
                if (!isActiveAndEnabled || m_audioClip == null) { playing = false; position = 0f; }
                else
                {
                    float length = m_audioClip.length;
                    position += Mathf.Max(0f, now - anchor) * m_Pitch;
                    if (position >= length || position < 0f)
                    {
                        playing = false;
                        position = 0f;
                    }
                }
            }
            anchor = now;
        }

        public bool isPlaying { get { Advance(); return playing; } }

        public void Play()
        {
            if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            Advance();
            if (m_audioClip == null) return;
            playing = true;
            position = m_Pitch < 0f ? m_audioClip.length : 0f;
        }
    }

    /// <summary>
    /// The one device is "Built-in Microphone"; null or "" names it. Start makes a one-channel
    /// clip of lengthSec seconds; the host appends recorded samples with Feed, which writes at the
    /// recording position and wraps (loop) or ends the recording (no loop) at the clip's end.
    /// </summary>
    public sealed class Microphone
    {
        private class Recording
        {
            public AudioClip clip;
            public bool loop;
            public int position;
            public bool active;
        }

        private static readonly string[] deviceNames = { "Built-in Microphone" };
        private static readonly Dictionary<string, Recording> recordings = new Dictionary<string, Recording>();

        internal static void ResetState() { recordings.Clear(); }

        private static string Resolve(string deviceName)
        {
            if (string.IsNullOrEmpty(deviceName)) return deviceNames.Length > 0 ? deviceNames[0] : null;
            return Array.IndexOf(deviceNames, deviceName) >= 0 ? deviceName : null;
        }

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            string device = Resolve(deviceName);
            if (device == null) { Debug.LogError("Starting Microphone failed. Unknown device: " + deviceName); return null; }
            if (lengthSec <= 0) { Debug.LogError("Length of recording must be greater than zero seconds (was: " + lengthSec + " seconds)"); return null; }
            if (frequency <= 0) { Debug.LogError("Frequency of recording must be greater than zero (was: " + frequency + " Hz)"); return null; }
            AudioClip clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
            recordings[device] = new Recording { clip = clip, loop = loop, position = 0, active = true };
            return clip;
        }

        public static void End(string deviceName)
        {
            string device = Resolve(deviceName);
            if (device != null && recordings.TryGetValue(device, out Recording r)) r.active = false;
        }

        /// <summary>The sample frame the next recorded sample is written to (0 when not recording).</summary>
        public static int GetPosition(string deviceName)
        {
            string device = Resolve(deviceName);
            if (device == null || !recordings.TryGetValue(device, out Recording r) || !r.active) return 0;
            return r.position;
        }

        /// <summary>Host: samples the device heard since the last call.</summary>
        public static void Feed(float[] samples)
        {
            string device = Resolve(null);
            if (samples == null || device == null || !recordings.TryGetValue(device, out Recording r) || !r.active) return;
            int length = r.clip.samples;
            float[] one = new float[1];
            foreach (float s in samples)
            {
                one[0] = s;
                r.clip.SetData(one, r.position);
                r.position++;
                if (r.position >= length)
                {
                    if (r.loop) r.position = 0;
                    else { r.active = false; r.position = 0; return; }
                }
            }
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>
    /// Exposed parameters by name. The host makes a mixer with the names it exposes
    /// (each starts at 0); SetFloat and GetFloat answer false for any other name, as Unity does.
    /// </summary>
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> exposed = new Dictionary<string, float>();

        public AudioMixer(params string[] exposedParameters)
        {
            foreach (string p in exposedParameters) exposed[p] = 0f;
        }

        public bool SetFloat(string name, float value)
        {
            if (name == null || !exposed.ContainsKey(name)) return false;
            exposed[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            if (name != null && exposed.TryGetValue(name, out value)) return true;
            value = 0f;
            return false;
        }
    }
}
