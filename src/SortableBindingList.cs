using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace com.mivenia.framework.common.ui
{
    /// <summary>
    /// Custom argument for Custom Sort Delegate
    /// </summary>
    public class SortableBindingListSortCompareEventArgs : HandledEventArgs
    {
        private readonly object _value1;
        private readonly object _value2;
        private readonly string _columnName;
        private readonly ListSortDirection _direction;
        public SortableBindingListSortCompareEventArgs(object value1, object value2, string columnName, ListSortDirection direction)
        {
            _value1 = value1;
            _direction = direction;
            _columnName = columnName;
            _value2 = value2;
        }

        /// <summary>
        /// Required: Set to -1, 0, 1 based on value1 and value2
        /// </summary>
        public int SortResult { get; set; }

        /// <summary>
        /// Item 1 cell value ready for comparing
        /// </summary>
        public object Value1
        {
            get { return _value1; }
        }

        /// <summary>
        /// Item 2 cell value ready for comparing 
        /// </summary>
        public object Value2
        {
            get { return _value2; }
        }

        /// <summary>
        /// Hint: Type cast the value1, value2 based on column
        /// </summary>
        public string ColumnName
        {
            get { return _columnName; }
        }

        /// <summary>
        /// Ascending or Descending
        /// </summary>
        public ListSortDirection Direction
        {
            get { return _direction; }
        }
    }

    /// <summary>
    /// Implements a BindingList with support for sorting. Sorting is performed with a PropertyComparer
    /// when the underlying items are held in a List; otherwise the list is marked as not sorted.
    /// 
    /// Comparisons can be customised through the event <see cref="SortableBindingList{T}.SortEvent"/>
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool _isSorted;
        private ListSortDirection _sortDirection;
        private PropertyDescriptor _sortProperty;

        /// <summary>
        /// Static, so every list of the same T shares one set of handlers.
        /// </summary>
        public static event CustomSort SortEvent;
        
        public static void OnSort(SortableBindingListSortCompareEventArgs args)
        {
            if (SortEvent != null)
                SortEvent(args);
        }

        /// <summary>
        /// Forwarded to PropertyComparer&lt;T&gt;, so it applies to every list of T, not only this
        /// instance.
        /// </summary>
        public static void AddCustomSortedColumn(string headerText)
        {
            PropertyComparer<T>.AddCustomSortedColumn(headerText);
        }

        public static SortableBindingList<T> GetList(IEnumerable<T> iter)
        {
            var newList = new SortableBindingList<T>();
            foreach (var t in iter)
                newList.Add(t);
            return newList;
        }

        /// <summary>
        /// Runs once per closed type T and forwards each comparer's custom-compare request to
        /// SortEvent.
        /// </summary>
        static SortableBindingList()
        {
            PropertyComparer<T>.SortEvent += SortableBindingListSortEvent;
        }

        public static void SortableBindingListSortEvent(SortableBindingListSortCompareEventArgs args)
        {
            OnSort(args);
        }

        protected override ListSortDirection SortDirectionCore
        {
            get { return _sortDirection; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return _sortProperty; }
        }

        /// <summary>
        /// always true
        /// </summary>
        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        protected override bool IsSortedCore
        {
            get { return _isSorted; }
        }

        /// <summary>
        /// Only clears the flag; items keep whatever order the last sort left.
        /// </summary>
        protected override void RemoveSortCore()
        {
            _isSorted = false;
        }

        /// <summary>
        /// Direction and property are recorded even when no sort happens. Sorting is in place and
        /// only when the backing store is a List&lt;T&gt;; any other IList is left in its order and
        /// reported as not sorted.
        /// </summary>
        protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection direction)
        {
            _sortDirection = direction;
            _sortProperty = property;

            // get list to sort
            var items = Items as List<T>;

            // apply sort
            if (items != null)
            {
                PropertyComparer<T> comparer = new PropertyComparer<T>(property, direction);
                items.Sort(comparer);
                _isSorted = true;
            }
            else
            {
                _isSorted = false;
            }
            // A Reset tells bound controls to reload every row, since sorting may have moved any
            // of them.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }
    }
}
