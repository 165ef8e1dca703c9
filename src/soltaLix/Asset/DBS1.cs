/*
 * Two-level lookup over DBS0 lists, chosen by db position or by first matching key, then
 * forwarded. Every inner list keeps a separate cursor, so GetByOrder on one does not move another.
 * An unmatched key yields null from GetDB, so the string overloads require an existing key.
 */
namespace soltaLix.Asset
{
    using UnityEngine;

	public class DBS1 : ScriptableObject
    {
        public string key;
        public DBS0[] db;
        public DBS0 GetDB(byte value) => db[value];
        public DBS0 GetDB(string value) { for (int i = 0; i < db.Length; i++) { if (db[i].key == value) { return db[i]; } } return null; }
        public AssetBaseS GetByIndex(byte dbValue, byte value) { return GetDB(dbValue).GetByIndex(value); }
        public AssetBaseS GetByIndex(string dbValue, byte value) { return GetDB(dbValue).GetByIndex(value); }
        public AssetBaseS GetByOrder(byte dbValue, int value) { return GetDB(dbValue).GetByOrder(value); }
        public AssetBaseS GetByOrder(string dbValue, int value) { return GetDB(dbValue).GetByOrder(value); }
        public AssetBaseS GetByID(byte dbValue, byte value) { return GetDB(dbValue).GetByID(value); }
        public AssetBaseS GetByID(string dbValue, byte value) { return GetDB(dbValue).GetByID(value); }
        public AssetBaseS GetByName(byte dbValue, string value) { return GetDB(dbValue).GetByName(value); }
        public AssetBaseS GetByName(string dbValue, string value) { return GetDB(dbValue).GetByName(value); }
    }
}
