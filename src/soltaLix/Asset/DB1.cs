/*
 * Two-level lookup: picks a DB0 by its position in db or by key, then forwards the call, so each
 * inner list keeps its own cursor for GetByOrder. Byte positions index db directly; the key search
 * returns the first list whose key matches, or null when none does, so callers must pass existing
 * keys.
 */
namespace soltaLix.Asset
{
    using UnityEngine;

	public class DB1 : ScriptableObject
    {
        public string key;
        public DB0[] db;
        public DB0 GetDB(byte value) => db[value];
        public DB0 GetDB(string value) { for (int i = 0; i < db.Length; i++) { if (db[i].key == value) { return db[i]; } } return null; }
        public AssetBase GetByIndex(byte dbValue, byte value) { return GetDB(dbValue).GetByIndex(value); }
        public AssetBase GetByIndex(string dbValue, byte value) { return GetDB(dbValue).GetByIndex(value); }
        public AssetBase GetByOrder(byte dbValue, int value) { return GetDB(dbValue).GetByOrder(value); }
        public AssetBase GetByOrder(string dbValue, int value) { return GetDB(dbValue).GetByOrder(value); }
        public AssetBase GetByID(byte dbValue, byte value) { return GetDB(dbValue).GetByID(value); }
        public AssetBase GetByID(string dbValue, byte value) { return GetDB(dbValue).GetByID(value); }
        public AssetBase GetByName(byte dbValue, string value) { return GetDB(dbValue).GetByName(value); }
        public AssetBase GetByName(string dbValue, string value) { return GetDB(dbValue).GetByName(value); }
    }
}
