using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace com.mivenia.framework.common.ui
{
    /// <summary>
    /// Erweiterungen für LINQ.
    /// </summary>
    public static class LinqExtensions
    {
	    /// <summary>
        /// Liefert den Index des ersten Elements, das gleich <paramref name="lookup"/> ist, oder -1.
	    /// </summary>
	    /// <typeparam name="T">Der Typ der Elemente.</typeparam>
	    /// <param name="enumerable">Die zu durchsuchende Aufzählung.</param>
	    /// <param name="lookup">Das gesuchte Element.</param>
        public static int IndexOf<T>(this IEnumerable<T> enumerable, T lookup)
        {
            Int32 i = 0;
            foreach (T item in enumerable)
            {
                // object.Equals also takes a null lookup, which matches a null element.
                if (Equals(lookup, item)) return i;
                ++i;
            }
            return -1;
        }

        /// <summary>
        /// Filters out null values of an enumerable. This adds a Where (notNullItems != null), e.g. notNullItems => notNullItems != null
        /// </summary>
        public static IEnumerable<T> WhereNotNull<T>(this IEnumerable<T> enumerable) where T : class
        {
            // Deferred. The source is enumerated only when the result is enumerated.
            return enumerable.Where(item => item != null);
        }

        /// <summary>
        /// Counts all elements by enumerating them.
        /// </summary>
        public static int CountAll<T>(this IEnumerable<T> enumerable)
        {
            int i = 0;
            // Always walks the whole sequence, even for collections that know their count.
            foreach (T item in enumerable) ++i;
            return i;
        }
    }
}
