/*
 * Holds a color as hue, saturation, value and alpha floats, converting to and from RGBA through
 * Unity's HSV helpers; the hdr flag chooses whether the RGB result is left unclamped.
 */
using UnityEngine;

namespace soltaLix.Colors
{
    [System.Serializable]
    public struct ColorHue
    {
        public float h;
        public float s;
        public float v;
        public float a;
        public bool hdr;

        public ColorHue(float h, float s = 1, float v = 1, float a = 1)
        {
            this.h = h;
            this.s = s;
            this.v = v;
            this.a = a;
            hdr = false;
        }

        public ColorHue(Color color)
        {
            Color.RGBToHSV(color, out h, out s, out v);
            a = color.a;
            hdr = false;
        }

        public Color ToRGBA()
        {
            // Alpha takes no part in the HSV conversion, so it is copied onto the result
            // separately.
            Color color = Color.HSVToRGB(h, s, v, hdr);
            color.a = a;
            return color;
        }

        public static ColorHue Random()
        {
            // Hue, saturation and value each draw from 0 to 1, while alpha stays opaque and hdr
            // stays false.
            return new ColorHue
            {
                h = UnityEngine.Random.Range(0, 1f),
                s = UnityEngine.Random.Range(0, 1f),
                v = UnityEngine.Random.Range(0, 1f),
                a = 1
            };
        }
    }
}
