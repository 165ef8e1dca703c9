/*
 * Stores an RGBA color as four bytes and converts to and from Unity's float Color by scaling each
 * channel by 255.
 */
using UnityEngine;

namespace soltaLix.Colors
{
    [System.Serializable]
    public struct ColorByte
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public ColorByte(byte r, byte g, byte b, byte a = 255)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public ColorByte(Color color)
        {
            // Each channel is scaled and then truncated by the cast, so 0.5 becomes 127 rather
            // than 128, and ToColor turns 127 back into about 0.498.
            color *= 255;
            r = (byte)color.r;
            g = (byte)color.g;
            b = (byte)color.b;
            a = (byte)color.a;
        }

        public Color ToColor()
        {
            return new Color(r, g, b, a) / 255;
        }
    }
}
