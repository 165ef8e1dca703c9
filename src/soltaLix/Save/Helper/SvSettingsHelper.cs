/*
 * Forwards values to the shared settings object at MnSave.ins.settings through write-only
 * properties. The int setters cast to byte, so 256 would be stored as 0.
 */
using UnityEngine;
using soltaLix;
using soltaLix.Save;

namespace soltaLix.Save.Helper
{
    public class SvSettingsHelper : MonoBehaviour
    {
        public float Music { set { MnSave.ins.settings.Music = value; } }
        public float Effect { set { MnSave.ins.settings.Effect = value; } }
        public int Control { set { MnSave.ins.settings.Control = (byte)value; } }
        public int Layout { set { MnSave.ins.settings.Layout = (byte)value; } }
        public int Camera { set { MnSave.ins.settings.Camera = (byte)value; } }
    }

}
