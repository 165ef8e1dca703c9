/*
 * Serializable set of default values for score ceiling, processor count, memory sizes, shader
 * level and screen size.
 */
using System;
using UnityEngine;

namespace soltaLix {
    [Serializable]
	public class SystemDefault {
        public float scoreMax = 1.25f;
        public float processorCount = 4f;
        public float systemMemorySize = 2048f;
        public float graphicsMemorySize = 1024f;
        public float graphicsShaderLevel = 30f;
        public Vector2 screen = new Vector2(1600, 900);
    }
}
