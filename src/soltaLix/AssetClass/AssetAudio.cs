/*
 * Audio asset: a clip with volume and pitch that default to 1.
 */
namespace soltaLix.AssetClass
{
    using UnityEngine;
    using soltaLix.Asset;

	public class AssetAudio : AssetBaseM
	{
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
    }
}
