/*
 * Stores an RGBA colour as four bytes, converting to and from Unity's float Color by scaling with
 * 255.
 */
using UnityEngine;

[System.Serializable]
public struct ColorByte {
    public byte r;
    public byte g;
    public byte b;
    public byte a;


    public ColorByte(byte r, byte g, byte b, byte a) {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public ColorByte(Color color) {
        // Casting truncates, so 0.5 becomes 127, not 128; channels outside 0 to 1 are not clamped
        // first.
        color *= 255;
        this.r = (byte)color.r;
        this.g = (byte)color.g;
        this.b = (byte)color.b;
        this.a = (byte)color.a;
    }

    public Color ToColor() {
        return new Color(r, g, b, a) / 255;
    }
}

public static class ColorByteExtension {

    public static ColorByte ToColorByte(this Color color) {
        return new ColorByte(color);
    }
}
