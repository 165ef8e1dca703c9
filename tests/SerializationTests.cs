/*
 * Round-trips game data through three serializers and checks how each one fails: StSerializer for
 * whole save objects, the SerializationInfo key readers behind the save constructors, and
 * PackSerializer for light network packs. Unity warnings are gathered into a list, so a test can
 * assert both the restored values and the exact warning text that bad input produces.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using UnityEngine;
using soltaLix.Multi.Player;
using soltaLix.Save;
using soltaLix.Serialization;
using soltaLix.Serialization.Generic;
using soltaLix.Serialization.Light;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job 7: the BinaryFormatter saves, the key readers and the light packets.</summary>
    public class SerializationTests : World
    {
        /// <summary>
        /// Filled by the log hook in the constructor. xUnit builds a new instance for each test, so
        /// each test reads only what it raised itself.
        /// </summary>
        private readonly List<string> warnings = new List<string>();

        public SerializationTests()
        {
            // Only LogType.Warning entries are kept, so plain logs and errors never upset the
            // exact sequence asserted in the failure test.
            Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Warning) warnings.Add(text); };
        }

        [Fact]
        public void SerializerRoundTripsASave()
        {
            SvSettings settings = new SvSettings(null, new StreamingContext()) { music = 0.5f, control = 2, camera = 1 };

            SvSettings back = (SvSettings)StSerializer.Deserialize(StSerializer.Serialize(settings));

            // effect and layout are never set, so they must come back as 0. The byte casts make
            // the tuple types match the byte fields; a tuple with int elements would not compare
            // equal.
            Assert.Equal((0.5f, 0f, (byte)2, (byte)0, (byte)1), (back.music, back.effect, back.control, back.layout, back.camera));
        }

        [Fact]
        public void UnreadableOrUnwritableGivesWarningAndNoValue()
        {
            SvSettings kept = new SvSettings(null, new StreamingContext());
            // Drops anything logged while kept was built, so the list below holds exactly the
            // three failures, in call order.
            warnings.Clear();

            Assert.Null(StSerializer.Deserialize(new byte[] { 1, 2, 3 }));
            // A failed read must leave the ref argument as it was, which the NotNull check
            // confirms.
            StSerializer.TryDeserialize(ref kept, new byte[] { 0 });
            StSerializer.Serialize(new MemoryStream());

            Assert.NotNull(kept);
            Assert.Equal(new[] { "Fail Deserialize", "Fail Deserialize", "Fail Serialize" }, warnings);
        }

        [Fact]
        public void UnreadableSaveTextKeepsDefaultsWithWarning()
        {
            PlayerPrefs.SetString("SvPlayer", "not base64!");

            Example.PlayScene.Build();

            // The unreadable text must not replace the player: the default cash of 5000 survives.
            // Contains on a list needs the whole warning line to match.
            Assert.Equal(5000, soltaLix.MnSave.ins.player.Cash);
            Assert.Contains("StPlayerPrefs: not Base64: SvPlayer", warnings);
        }

        [Fact]
        public void MissingKeyKeepsTheDefault()
        {
            SerializationInfo info = new SerializationInfo(typeof(SvPlayer), new FormatterConverter());
            info.AddValue("nick", "Zed");
            info.AddValue("cash", 7);

            // info carries nick and cash only, so the constructor must keep the defaults for gold
            // (5) and energy (100) and warn for the missing gold key.
            SvPlayer player = new SvPlayer(info, new StreamingContext());
            int level = 3;
            Sprite sprite = null;
            // Missing keys leave the ref values untouched: level stays 3 and sprite stays null.
            info.MyGetInt(ref level, "level");
            info.MyGetSprite(ref sprite, "sprite");

            Assert.Equal(("Zed", 7, 5, 100), (player.nick, player.cash, player.gold, player.energy));
            Assert.Contains("TryGetInt: gold", warnings);
            Assert.Equal(3, level);
            Assert.Null(sprite);
        }

        /// <summary>
        /// One pack of each kind, filled with edge values: byte 0 and 255, sbyte -128,
        /// int.MaxValue, a negative float and a non-ASCII string.
        /// </summary>
        public static IEnumerable<object[]> Packs()
        {
            yield return new object[] { new FunctionPack() };
            yield return new object[] { new BytePack { data = { 0, 7, 255 } } };
            yield return new object[] { new SBytePack { data = { -128, 5 } } };
            yield return new object[] { new BoolPack { data = { true, false, true } } };
            yield return new object[] { new IntPack { data = { -1, 0, int.MaxValue } } };
            yield return new object[] { new FloatPack { data = { -1.5f, 3.25f } } };
            yield return new object[] { new StringPack { data = "héllo" } };
        }

        [Theory]
        [MemberData(nameof(Packs))]
        public void LightPackRoundTrips(BasePack pack)
        {
            pack.packID = 9;
            pack.subID = 4;
            pack.senderOrder = 2;

            BasePack back = (BasePack)PackSerializer.Deserialize(PackSerializer.Serialize(pack));

            Assert.IsType(pack.GetType(), back);
            Assert.Equal(((byte)9, (byte)4, (byte)2), (back.packID, back.subID, back.senderOrder));
            // FunctionPack is expected to have no data field, so GetField gives null and both
            // sides compare as null; xUnit compares the other packs' lists element by element.
            System.Reflection.FieldInfo data = pack.GetType().GetField("data");
            Assert.Equal(data?.GetValue(pack), data?.GetValue(back));
        }

        [Fact]
        public void OnlineProfileCarriesItsScoreOnly()
        {
            OnlineProfile profile = new OnlineProfile { index = 3, isMine = true, score = 2.5f, rank = 4 };

            OnlineProfile back = (OnlineProfile)StSerializer.Deserialize(StSerializer.Serialize(profile));
            back.Refresh();

            // Only score survives the round trip; index, isMine and rank come back as their
            // defaults.
            Assert.Equal((2.5f, (byte)0, false, (byte)0), (back.score, back.index, back.isMine, back.rank));
        }
    }
}
