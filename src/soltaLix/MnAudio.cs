using UnityEngine;

namespace soltaLix {
    /// <summary>
    /// Mn audio.
    /// </summary>
    public class MnAudio : Singleton<MnAudio> {

    }
}
