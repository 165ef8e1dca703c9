/*
 * Tests the three catalogue kinds (DB0, DBM0, DBS0), their DB1 sets, MnAsset and MnAtlas. Each
 * catalogue is handled through dynamic, so one test body runs against every kind. Catalogue builds
 * a catalogue with entries of ids 5, 6 and 7 named a, b and c, or an empty or null entry array,
 * and Show turns a returned entry into "id:name" for comparison. The lookup tests rely on the
 * cursor that each lookup leaves behind, so the order of their asserts matters.
 */
using System;
using Example;
using UnityEngine;
using soltaLix;
using soltaLix.Asset;
using Xunit;

namespace Game.Tests
{
    /// <summary>The asset catalogues (DB0/DBM0/DBS0 and their DB1 sets), MnAsset and MnAtlas.</summary>
    public class CatalogueTests : World
    {
        /// <summary>
        /// String concatenation turns a null assetName into nothing, so a blank entry with id 0 and
        /// no name shows as "0:".
        /// </summary>
        private static string Show(dynamic entry) { return entry.id + ":" + entry.assetName; }

        /// <summary>A catalogue of the given kind (DB0, DBM0 or DBS0) holding entries 5:a, 6:b, 7:c, an empty one (count 0) or a null array (count -1).</summary>
        private static dynamic Catalogue(string kind, int count = 3, string key = null)
        {
            // The cast to ScriptableObject gives the nested conditional a common type, since the
            // three catalogue classes differ.
            dynamic db = kind == "DB0" ? ScriptableObject.CreateInstance<DB0>() : kind == "DBM0" ? (ScriptableObject)ScriptableObject.CreateInstance<DBM0>() : ScriptableObject.CreateInstance<DBS0>();
            db.key = key;
            // Returning before asset is assigned gives the null-array case that the count of -1
            // stands for.
            if (count < 0) return db;
            // The array is built with the exact element type of the chosen kind, so the dynamic
            // assignment below binds to the catalogue's typed asset field by the array's runtime
            // type.
            Array asset = Array.CreateInstance(kind == "DB0" ? typeof(AssetBase) : kind == "DBM0" ? typeof(AssetBaseM) : typeof(AssetBaseS), count);
            for (int i = 0; i < count; i++)
            {
                // A DB0 entry is a plain object, a DBM0 entry is a component on a prefab object,
                // and a DBS0 entry is a ScriptableObject; the object cast lets the conditional
                // compile.
                dynamic entry = kind == "DB0" ? new AssetBase() : kind == "DBM0" ? Host.Prefab("Entry").AddComponent<AssetBaseM>() : (object)ScriptableObject.CreateInstance<AssetBaseS>();
                entry.id = (byte)(5 + i);
                // Names come from "abc", so a count above 3 would make Substring throw.
                entry.assetName = "abc".Substring(i, 1);
                asset.SetValue(entry, i);
            }
            db.asset = (dynamic)asset;
            return db;
        }

        [Theory]
        [InlineData("DB0")]
        [InlineData("DBM0")]
        [InlineData("DBS0")]
        public void LookupsWrapAndFallBack(string kind)
        {
            dynamic db = Catalogue(kind);

            // An index of -1 wraps to the last of the three entries, index 2.
            Assert.Equal("7:c", Show(db.GetByIndex(-1)));
            // An index of 4 wraps to 4 - 3 = 1, and that index becomes the cursor for GetByOrder.
            Assert.Equal("6:b", Show(db.GetByIndex(4)));
            // GetByOrder steps from the cursor the last lookup left.
            Assert.Equal("7:c", Show(db.GetByOrder(1)));
            // From cursor 2, one more step wraps back to index 0.
            Assert.Equal("5:a", Show(db.GetByOrder(1)));
            Assert.Equal("6:b", Show(db.GetByID((byte)6)));
            // GetByID(6) left the cursor at 1, so a step of -2 gives -1, which wraps to index 2.
            Assert.Equal("7:c", Show(db.GetByOrder(-2)));
            // An unknown id gives the first entry, but id 255 gives the last one and leaves the
            // cursor at 2.
            Assert.Equal("5:a", Show(db.GetByID((byte)99)));
            Assert.Equal("7:c", Show(db.GetByID((byte)255)));
            Assert.Equal(2, (int)db.indexCurrent);
            Assert.Equal("6:b", Show(db.GetByName("b")));
            // An unknown name gives the first entry, and an empty name gives the last one.
            Assert.Equal("5:a", Show(db.GetByName("zz")));
            Assert.Equal("7:c", Show(db.GetByName("")));
        }

        /// <summary>With no entries, every lookup gives a fresh blank entry (id 0, no name) instead of throwing.</summary>
        [Theory]
        [InlineData("DB0", 0)]
        [InlineData("DBM0", 0)]
        [InlineData("DBS0", 0)]
        [InlineData("DB0", -1)]
        [InlineData("DBM0", -1)]
        [InlineData("DBS0", -1)]
        public void EmptyOrNullCatalogueGivesBlankEntry(string kind, int count)
        {
            dynamic db = Catalogue(kind, count);

            // Id 5 would match in a full catalogue and 255 would pick the last entry, yet with no
            // entries both still give the blank entry.
            Assert.Equal("0:", Show(db.GetByID((byte)5)));
            Assert.Equal("0:", Show(db.GetByID((byte)255)));
            Assert.Equal("0:", Show(db.GetByName("a")));
            Assert.Equal("0:", Show(db.GetByName("")));
            Assert.Equal("0:", Show(db.GetByOrder(1)));
        }

        /// <summary>A set (DB1, DBM1, DBS1) finds a catalogue by position or key; an unknown key finds none, and a lookup through it throws.</summary>
        [Theory]
        [InlineData("DB0", typeof(DB1))]
        [InlineData("DBM0", typeof(DBM1))]
        [InlineData("DBS0", typeof(DBS1))]
        public void SetFindsCatalogueByByteAndKey(string kind, Type setType)
        {
            dynamic body = Catalogue(kind, 3, "Body"), wheel = Catalogue(kind, 3, "Wheel");
            // The set type only arrives as a runtime Type, so the generic CreateInstance is closed
            // over it by reflection.
            dynamic set = typeof(ScriptableObject).GetMethod("CreateInstance").MakeGenericMethod(setType).Invoke(null, null);
            // The element type is read from the set's db field, so the array is DB0[], DBM0[] or
            // DBS0[] as that field needs.
            Array db = Array.CreateInstance(setType.GetField("db").FieldType.GetElementType(), 2);
            db.SetValue(body, 0);
            db.SetValue(wheel, 1);
            set.db = (dynamic)db;

            Assert.Same(wheel, set.GetDB((byte)1));
            Assert.Same(wheel, set.GetDB("Wheel"));
            Assert.Null(set.GetDB("Tyre"));
            // Keyed set lookups forward to the matching catalogue, and this one leaves the Wheel
            // cursor at index 1.
            Assert.Equal("6:b", Show(set.GetByID("Wheel", (byte)6)));
            // From that cursor of 1, a step of -2 wraps to index 2 of the Wheel catalogue at
            // position 1.
            Assert.Equal("7:c", Show(set.GetByOrder((byte)1, -2)));
            // Index 3 wraps to 0 in the Body catalogue.
            Assert.Equal("5:a", Show(set.GetByIndex("Body", (byte)3)));
            Assert.Equal("7:c", Show(set.GetByName((byte)0, "")));
            // Tyre matches no catalogue, so the set forwards the call to a null one.
            Assert.Throws<NullReferenceException>(() => set.GetByID("Tyre", (byte)0));
        }

        /// <summary>MnAsset holds the scene's catalogues: bodies, wheels and colours, found by key.</summary>
        [Fact]
        public void MnAssetHoldsSceneCatalogues()
        {
            Make<MnAsset>().database = PlayScene.Catalogues();

            Assert.Equal("Limo", MnAsset.ins.database.GetByID("Body", 2).assetName);
            Assert.Equal("Alloy", MnAsset.ins.database.GetByID("Wheel", 1).assetName);
            // Colour entries must be cast to AssetColor before their colour can be read.
            Assert.Equal(Color.red, ((soltaLix.AssetClass.AssetColor)MnAsset.ins.database.GetByID("Color", 1)).color);
        }

        /// <summary>MnAtlas builds its dictionaries on Awake; a missing key gives an empty string or null.</summary>
        [Fact]
        public void AtlasLooksUpByKey()
        {
            Texture2D texture = new Texture2D(2, 2);
            Sprite sprite = PlayScene.Blank("Tier1");
            GameObject go = new GameObject("MnAtlas");
            // Unity holds back Awake on an inactive object, so the three dictionaries get their
            // arrays before Awake builds lookups from them.
            go.SetActive(false);
            MnAtlas atlas = go.AddComponent<MnAtlas>();
            atlas.stringString = new soltaLix.xDictionary.StringString { array = new[] { new soltaLix.xKeyValue.StringString { key_ = "Title", value_ = "Taxi" } } };
            atlas.stringTexture = new soltaLix.xDictionary.StringTexture { array = new[] { new soltaLix.xKeyValue.StringTexture { key_ = "Map", value_ = texture } } };
            atlas.stringSprite = new soltaLix.xDictionary.StringSprite { array = new[] { new soltaLix.xKeyValue.StringSprite { key_ = "Tier1", value_ = sprite } } };
            go.SetActive(true);

            Assert.Equal("Taxi", MnAtlas.ins.GetString("Title"));
            Assert.Same(texture, MnAtlas.ins.GetTexture("Map"));
            Assert.Same(sprite, MnAtlas.ins.GetSprite("Tier1"));
            // A missing string comes back as an empty string, while a missing texture or sprite
            // comes back as null.
            Assert.Equal("", MnAtlas.ins.GetString("Missing"));
            Assert.Null(MnAtlas.ins.GetTexture("Missing"));
            Assert.Null(MnAtlas.ins.GetSprite("Missing"));
        }
    }
}
