/*
 * Serializable pair of per-gear speed and torque ratios with no behavior of its own.
 */
using UnityEngine;

namespace soltaLix.Vehicle
{
    [System.Serializable]
    public class GearInfo
    {
        public float speedRatio, torqueRatio;
    }
}
