/*
 * Null-tolerant array helpers. Set and the ref Get grow the array through IncreaseLenght, which
 * copies the old items to the front of a longer array via MergeArray and can fill null slots with
 * new T via Initalize. Reads past the end or on a null array return a fresh T that is not stored;
 * FindIndex gives -1 on a null array, a null predicate or no match.
 */
namespace soltaLix
{
	using System;
	using System.Collections.Generic;

	public static class ExtArray
    {
        public static T Get<T>(this T[] source, int index) where T : new()
        {
            if (source == null) { return new T(); }
            if (index >= source.Length) { return new T(); }
            return source[index];
        }
        // dinamically allow null element
        public static T Get<T>(ref T[] source, int index, bool setNull = true, bool initilize = true) where T : new()
        {
            // With setNull true, the slot is overwritten by a new T before the read, so any
            // existing element is replaced and that new object is returned.
            if (setNull) { Set(ref source, index, new T(), initilize); }
            return source.Get(index);
        }
        public static void IncreaseLenght<T>(ref T[] target, int index, bool initialize = true) where T : new()
        {
            if (index < 0) { return; }
            if (target == null) { target = new T[index + 1]; }
            if (index >= target.Length)
            {
                // Growing a 2-item array to index 4 gives length 5, with the old items kept in
                // slots 0 and 1.
                var final = new T[index + 1];
                MergeArray(ref final, target);
                target = final;
            }
            if (initialize) { Initalize(ref target); }
        }
        public static void Initalize<T>(ref T[] target) where T : new()
        {
            if (target == null) { target = new T[0]; }
            for (int i = 0; i < target.Length; i++) { if (target[i] == null) { target[i] = new T(); } }
        }
        public static void Set<T>(ref T[] target, int index, T obj = default, bool initialize = true) where T : new()
        {
            if (index < 0) { return; }
            IncreaseLenght(ref target, index, initialize);
            if (obj == null) { obj = new T(); }
            target[index] = obj;
        }
        public static void MergeArray<T>(ref T[] target, T[] source) where T : new()
        {
            if (target == null) { target = new T[0]; }
            if (source == null) { return; }
            // A shorter target is replaced by a shallow clone of source, dropping its own items;
            // otherwise source overwrites the front of target.
            if (target.Length < source.Length) { target = (T[])source.Clone(); }
            else { source.CopyTo(target, 0); }
        }
        public static int FindIndex<T>(this T[] items, Func<T, bool> predicate)
        {
            if (items == null) { return -1; }
            if (predicate == null) { return -1; }
            if (items.Length > 0) { for (int i = 0; i < items.Length; i++) { if (predicate(items[i])) { return i; } } }
            return -1;
        }
    }
}
