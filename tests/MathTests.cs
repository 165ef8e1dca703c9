/*
 * Pure value checks on the math, colour and collection helpers, each compared with numbers worked
 * out by hand. Most results are joined into strings, so a single assertion covers many values.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using soltaLix;
using soltaLix.Colors;
using soltaLix.Math;
using Xunit;

namespace Game.Tests
{
    // Colour conversions, xMath, the array, list and vector extensions, Region.
    public class MathTests : Bench
    {
        /// <summary>
        /// Rounds each channel to three decimals and joins r, g, b and a, so float noise from the
        /// conversions does not break text comparisons.
        /// </summary>
        private static string C(Color c) { return string.Join(" ", new[] { c.r, c.g, c.b, c.a }.Select(f => System.Math.Round(f, 3))); }

        [Theory]
        [InlineData(0, 1, 1, "1 0 0")]
        [InlineData(90, 1, 1, "0.5 1 0")]
        [InlineData(180, 0.5f, 1, "0.5 1 1")]
        [InlineData(240, 1, 0.5f, "0 0 0.5")]
        [InlineData(300, 1, 1, "1 0 1")]
        [InlineData(123, 0, 0.25f, "0.25 0.25 0.25")]
        public void HsvaAndHueConvertBothWays(float h, float s, float v, string rgb)
        {
            Color c = new ColorHSVA(h, s, v, 0.5f).ToColor();
            ColorHSVA back = c.ToHSVA();
            Assert.Equal(rgb + " 0.5", C(c));
            // With saturation 0 the hue cannot be recovered, so the conversion back gives 0; that
            // is why the h = 123 row expects 0.
            Assert.Equal(new[] { s == 0 ? 0 : h, s, v, 0.5f }, new[] { back.h, back.s, back.v, back.a });
            // ColorHue takes its hue as a fraction of a full turn (h/360), and its alpha comes out
            // as 1.
            Assert.Equal(rgb + " 1", C(new ColorHue(h / 360, s, v).ToRGBA()));
            Assert.Equal(s == 0 ? 0 : h / 360, new ColorHue(c).h, 4);
        }

        [Fact]
        public void ColourRandomsBytesAndHdr()
        {
            // Hue 360 gives the same red as hue 0.
            Assert.Equal("1 0 0 1", C(new ColorHSVA(360, 1, 1, 1).ToColor()));
            ColorHSVA hsva = new ColorHSVA(new Vector4(0, 0, 0, 0.3f));
            hsva.Randomize();
            Assert.True(hsva.h == Mathf.Round(hsva.h) && hsva.h < 360 && hsva.a == 0.3f && ColorHue.Random().a == 1);
            Color half = new Color(0.5f, 1, 0, 1);
            global::ColorByte b = half.ToColorByte();
            soltaLix.Colors.ColorByte c = new soltaLix.Colors.ColorByte(half);
            // 0.5 × 255 = 127.5 becomes 127 in both byte types, and the three-argument ColorByte
            // gets alpha 255. Back in float, 127/255 ≈ 0.498.
            Assert.Equal("127 255 0 255, 127 255 0 255, 255", string.Join(" ", b.r, b.g, b.b, b.a) + ", " + string.Join(" ", c.r, c.g, c.b, c.a) + ", " + new soltaLix.Colors.ColorByte(1, 2, 3).a);
            Assert.Equal("0.498 1 0 1, 0.498 1 0 1", C(b.ToColor()) + ", " + C(c.ToColor()));
            // At value 2 and saturation 0.5 the red channel is 2 and the others 1; without hdr
            // every channel is clamped to 1.
            Assert.Equal("1 1 1 1, 2 1 1 1", C(new ColorHue(0, 0.5f, 2).ToRGBA()) + ", " + C(new ColorHue(0, 0.5f, 2) { hdr = true }.ToRGBA()));
        }

        [Theory]
        [InlineData(350, -30, 30, -10)]
        [InlineData(200, -30, 30, -30)]
        [InlineData(-40, -30, 30, -30)]
        [InlineData(-10, 10, 90, 10)]
        [InlineData(100, 10, 90, 90)]
        [InlineData(45, 10, 90, 45)]
        public void ClampAngleShiftsOnceThenSnapsToTheNearerBound(float angle, float min, float max, float expected)
        {
            // For example, 350 shifted by −360 is −10, which lies inside [−30, 30] and is kept;
            // 100 is above 90 and comes back as 90.
            Assert.Equal(expected, MathAngle.ClampAngle(angle, min, max), 3);
        }

        [Fact]
        public void AnglesVectorsAndNormalize()
        {
            Host.Frame();
            Vector2 vel = Vector2.zero;
            // Damping from 350 toward 10 takes the short way through 360, so the velocity is
            // positive and the result stays above 350.
            Vector2 damped = MathVector2.SmoothDampAngle(new Vector2(350, 0), new Vector2(10, 0), ref vel, 0.1f);
            Vector2 v2 = MathVector2.LerpAngle(new Vector2(350, 90), new Vector2(10, 270), 0.5f);
            Vector3 v3 = MathVector3.LerpAngle(new Vector3(350, 0, 10), new Vector3(10, 90, 350), 0.25f);
            float[] values =
            {
                MathAngle.DeltaAngle(10, 350), MathAngle.DeltaAngle(350, 10), MathAngle.Angle180(Vector2.one, Vector2.right), MathAngle.Angle360(Vector2.one, Vector2.right), MathAngle.Angle360(Vector2.one, Vector2.up),
                Mathf.Repeat(v2.x, 360), v2.y, Mathf.Repeat(v3.x, 360), v3.y, v3.z, MathVector2.Clamp(new Vector2(-3, 0.5f)).x, vel.x > 0 && damped.x > 350 ? 1 : 0,
                MathFloat.Normalize(1, -1, 0, 10, 2.5f), MathFloat.Normalize(1, -1, 0, 10, 12), MathFloat.Normalize(0, 4, 10, 0, 7.5f), MathFloat.Normalize(3, 4, 5, 5, 9), MathFloat.Normalize01(0.3f, 0.6f, 0.45f),
                MathByte.Repeat(7, 5), MathInt.Repeat(-1, 5),
            };
            // A few worked values: DeltaAngle(10, 350) is −20, the short way round. Angle360
            // reports 270 where Angle180 reports −90. Normalize maps 2.5 from 0..10 onto 1..−1 as
            // 0.5, and clamps 12 to −1. Repeat(−1, 5) gives 4.
            Assert.Equal("-20 20 -90 270 180 0 180 355 22.5 5 -1 1 0.5 -1 1 3 0.5 2 4", string.Join(" ", values.Select(f => System.Math.Round(f, 3))));
        }

        [Fact]
        public void ArraysSumWrapAndGrowInsteadOfThrowing()
        {
            byte[] target = { 200, 1 };
            // 200 + 100 = 300 wraps to 44 in a byte, and the target grows to three entries to take
            // the 3.
            MathArray.SumArray(ref target, new byte[] { 100, 2, 3 });
            string sum = string.Join(" ", target);
            target.AddToAll(-20, true);
            ushort[] wide = { 65530, 5 };
            wide.AddToAll(-10, false);
            // With the flag true, 3 − 20 stops at 0; with it false, 5 − 10 wraps to 65531 in a
            // ushort.
            Assert.Equal("44 3 3, 24 0 0, 65520 65531", sum + ", " + string.Join(" ", target) + ", " + string.Join(" ", wide));

            Item[] items = null;
            // Get on a null array returns an item instead of throwing.
            Assert.NotNull(items.Get(3));
            ExtArray.Set(ref items, 2, new Item { n = 7 });
            Item kept = items[0];
            ExtArray.IncreaseLenght(ref items, 1);
            Assert.Same(kept, items[0]);
            Assert.Equal(0, ExtArray.Get(ref items, 2).n);
            // Passing true grows the array so index 4 exists, giving length 5.
            ExtArray.Get(ref items, 4, true);
            Assert.Equal(5, items.Length);
            Assert.Throws<System.IndexOutOfRangeException>(() => items.Get(-1));
            Item[] merged = { new Item { n = 1 }, new Item { n = 2 }, new Item { n = 3 } };
            // Merging writes the source over the start of the target: 9 replaces 1, while 2 and 3
            // stay.
            ExtArray.MergeArray(ref merged, new[] { new Item { n = 9 } });
            // Indexes run past 255.
            bool[] flags = new bool[300];
            flags[299] = true;
            Item[] many = new Item[300];
            ExtArray.Initalize(ref many);
            Assert.Equal("9 2 3, 1 -1 299", string.Join(" ", merged.Select(i => i.n)) + ", " + string.Join(" ", merged.FindIndex(i => i.n == 2), merged.FindIndex(null), flags.FindIndex(f => f)));
            Assert.NotNull(many[299]);

            // Set pads the list with nulls up to index 2, and Get past the end returns null.
            List<string> list = new List<string>().Set("c", 2);
            Assert.Equal(new[] { null, null, "c" }, list);
            Assert.Null(list.Get(5));
        }

        public class Item { public int n; }

        [Fact]
        public void VectorTurnsToggleAndRegionCodes()
        {
            GameObject go = new GameObject(), parent = new GameObject();
            go.transform.SetParent(parent.transform);
            parent.SetActive(false);
            // ToggleActive flips activeSelf from true to false even though the parent is inactive.
            go.ToggleActive();
            // (1, 0) swaps to (0, −1), and (1, 2, 3) becomes (2, −1, 3).
            Assert.Equal("(0.0, -1.0) (2.0, -1.0, 3.0) False USA CHN 000", string.Join(" ", Vector2.right.SwapXY(), new Vector3(1, 2, 3).PyNxPz(), go.activeSelf,
                SystemLanguage.English.Iso3(), SystemLanguage.ChineseTraditional.Iso3(), ((SystemLanguage)43).Iso3()));
        }
    }
}
