using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace com.mivenia.framework.common.ui
{
    /// <summary>
    /// Compares two items of a SortableBindingList by one property. Properties registered with
    /// AddCustomSortedColumn are compared by the handlers of SortEvent.
    /// </summary>
    /// <typeparam name="T">The type of the list items.</typeparam>
    public class PropertyComparer<T> : IComparer<T>
    {
        private static readonly HashSet<string> CustomSortedColumns = new HashSet<string>();

        private readonly PropertyDescriptor _property;
        private readonly ListSortDirection _direction;

        /// <summary>
        /// Raised for each comparison of a registered property, with the two items themselves.
        /// </summary>
        public static event CustomSort SortEvent;

        public PropertyComparer(PropertyDescriptor property, ListSortDirection direction)
        {
            _property = property;
            _direction = direction;
        }

        public static void AddCustomSortedColumn(string propertyName)
        {
            CustomSortedColumns.Add(propertyName);
        }

        public int Compare(T x, T y)
        {
            if (SortEvent != null && CustomSortedColumns.Contains(_property.Name))
            {
                var args = new SortableBindingListSortCompareEventArgs(x, y, _property.Name, _direction);
                SortEvent(args);
                // The handlers put null and empty values at the far end of the given direction and
                // answer in reverse order, so their result is turned round.
                if (args.Handled) return -args.SortResult;
            }

            int result = CompareValues(_property.GetValue(x), _property.GetValue(y));
            return _direction == ListSortDirection.Ascending ? result : -result;
        }

        /// <summary>
        /// Null comes first; comparable values compare themselves, any others by their text.
        /// </summary>
        private static int CompareValues(object value1, object value2)
        {
            if (value1 == null) return value2 == null ? 0 : -1;
            if (value2 == null) return 1;

            var comparable = value1 as IComparable;
            if (comparable != null && value1.GetType() == value2.GetType())
            {
                return comparable.CompareTo(value2);
            }

            return Comparer.Default.Compare(value1.ToString(), value2.ToString());
        }
    }
}
