/*
 * List helpers for indexes past the end: Set pads with defaults first, so Set at 4 grows a
 * two-item list to five; Get returns default.
 */
namespace soltaLix
{
	using System;
	using System.Collections.Generic;

	public static class ExtList
    {
        public static List<T> Set<T>(this List<T> target, T obj, int index)
        {
            if (target.Count < index + 1) { while (target.Count < index + 1) { target.Add(default); } }
            target[index] = obj;
            return target;
        }
        public static T Get<T>(this List<T> source, int index)
        {
            if (source.Count > index) { return source[index]; } return default;
        }
    }
}
