/*
 * Keyed set of DBM0 lists: a byte picks a list by position in db, a string by the first matching
 * key, and each lookup is forwarded to that list, whose own cursor GetByOrder moves. The key
 * search returns null when no key matches, so the string overloads need a key that exists.
 */
namespace soltaLix.Asset
{
    using UnityEngine;

	public class DBM1 : ScriptableObject
    {
        public string key;
        public DBM0[] db;
        public DBM0 GetDB(byte value) => db[value];
        public DBM0 GetDB(string value) { for (int i = 0; i < db.Length; i++) { if (db[i].key == value) { return db[i]; } } return null; }
        public AssetBaseM GetByIndex(byte dbValue, byte value) { return GetDB(dbValue).GetByIndex(value); }
        public AssetBaseM GetByIndex(string dbValue, byte value) { return GetDB(dbValue).GetByIndex(value); }
        public AssetBaseM GetByOrder(byte dbValue, int value) { return GetDB(dbValue).GetByOrder(value); }
        public AssetBaseM GetByOrder(string dbValue, int value) { return GetDB(dbValue).GetByOrder(value); }
        public AssetBaseM GetByID(byte dbValue, byte value) { return GetDB(dbValue).GetByID(value); }
        public AssetBaseM GetByID(string dbValue, byte value) { return GetDB(dbValue).GetByID(value); }
        public AssetBaseM GetByName(byte dbValue, string value) { return GetDB(dbValue).GetByName(value); }
        public AssetBaseM GetByName(string dbValue, string value) { return GetDB(dbValue).GetByName(value); }
    }
}
