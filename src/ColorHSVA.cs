/*
 * Holds a colour as hue in degrees plus saturation, value and alpha, and converts between that and
 * Unity's RGB Color. ToColor picks channels by hue sector, and the ToHSVA extension finds hue from
 * whichever channel is largest. Randomize draws new hue, saturation and value but leaves alpha as
 * it is.
 */
using UnityEngine;


[System.Serializable]
public class ColorHSVA {
    public float h;
    public float s;
    public float v;
    public float a;

    public ColorHSVA() {
    }
    public ColorHSVA(Vector4 hsva) {
        this.h = hsva.x;
        this.s = hsva.y;
        this.v = hsva.z;
        this.a = hsva.w;
    }

    public ColorHSVA(float h, float s, float v, float a = 1.0f) {
        this.h = h;
        this.s = s;
        this.v = v;
        this.a = a;
    }

    public Color ToColor() {
        // No saturation means grey at brightness v, whatever the hue.
        if (s == 0) {
            return new Color(v, v, v, a);
        }

        // Each 60-degree sector picks a channel order, and f is the position within it. h 90, s 1,
        // v 1 gives i 1, f 0.5, q 0.5, p 0, so (0.5, 1, 0). Hue 360 is hue 0, red.
        float hDivided = h % 360 / 60;
        int i = Mathf.FloorToInt(hDivided);

        float f = hDivided - i;

        float value = v;
        float p = value * (1 - s);
        float q = value * (1 - s * f);
        float t = value * (1 - s * (1 - f));
        float alpha = a;

        switch (i) {
            case 0:
                return new Color(value, t, p, alpha);
            case 1:
                return new Color(q, value, p, alpha);
            case 2:
                return new Color(p, value, t, alpha);
            case 3:
                return new Color(p, q, value, alpha);
            case 4:
                return new Color(t, p, value, alpha);
            default:
                // Sector 5, and also any negative hue, since % keeps the sign and i drops below 0.
                return new Color(value, p, q, alpha);
        }
    }

    public void Randomize() {
        // Integer arguments select the int overload, whose maximum is exclusive, so hues are whole
        // degrees from 0 to 359.
        h = Random.Range(0, 360);
        s = Random.Range(0f, 1f);
        v = Random.Range(0f, 1f);
    }
}

public static class ColorExtension {

    public static ColorHSVA ToHSVA(this Color color) {
        float min = Mathf.Min(Mathf.Min(color.r, color.g), color.b);
        float max = Mathf.Max(Mathf.Max(color.r, color.g), color.b);
        float delta = max - min;

        float h = 0.0f;
        float s = 0.0f;
        float v = 0.0f;

        v = max;

        // Black keeps saturation 0, avoiding a division by zero.
        if (max != 0)
            s = (max - min) / max;

        if (min == max) {
            h = 0;
        } else if (max == color.r) {
            // The +6 keeps red-sector hues positive: pure red gives 6, times 60 is 360, and %360
            // folds it back to 0; magenta (1, 0, 1) gives 5, so 300.
            h = (color.g - color.b) / delta + 6;
        } else if (max == color.g) {
            h = (color.b - color.r) / delta + 2;
        } else {
            h = (color.r - color.g) / delta + 4;
        }

        h *= 60;
        h %= 360;

        return new ColorHSVA(h, s, v, color.a);
    }
}
