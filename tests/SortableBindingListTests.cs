/*
 * Tests SortableBindingList in two ways. The first goes through a bound DataGridView, whose column
 * sort reorders the list itself. The second uses IBindingList.ApplySort with a sort handler
 * registered for one property of a test type. The grid test follows the list contents after each
 * sort and after RemoveSort; the handler test traces the order the handler produces.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xunit;

namespace com.mivenia.framework.common.ui.Tests
{
    using Assert = Xunit.Assert;

    /// <summary>
    /// Tests in the Forms collection run one after another, because they share shown forms and
    /// static state.
    /// </summary>
    [Collection("Forms")]
    public class SortableBindingListTests
    {
        public class Code
        {
            public string Text { get; set; }
            public int Rank { get; set; }
        }

        [Fact]
        public void GridSortsTheListInPlaceUntilTheSortIsRemoved()
        {
            using (var test = new GridTestForm(true, GridTestForm.Named("b", null, "c", "a")))
            {
                var list = (SortableBindingList<GridItem>)test.Grid.DataSource;
                IBindingList bindingList = list;
                var changes = new List<ListChangedType>();
                list.ListChanged += (s, e) => changes.Add(e.ListChangedType);

                test.Grid.Sort(test.Grid.Columns["Name"], ListSortDirection.Ascending);
                // An ascending sort puts the null name before every string.
                Assert.Equal(new[] { null, "a", "b", "c" }, list.Select(i => i.Name));
                Assert.True(bindingList.IsSorted);
                Assert.Contains(ListChangedType.Reset, changes);

                test.Grid.Sort(test.Grid.Columns["Name"], ListSortDirection.Descending);
                Assert.Equal(new[] { "c", "b", "a", null }, list.Select(i => i.Name));

                // Removing the sort only clears IsSorted; the items keep the last sorted order.
                bindingList.RemoveSort();
                Assert.False(bindingList.IsSorted);
                Assert.Equal(new[] { "c", "b", "a", null }, list.Select(i => i.Name));
            }
        }

        [Fact]
        public void SortEventHandlerDecidesTheOrderOfARegisteredProperty()
        {
            // The registration and SortEvent are static on SortableBindingList<Code>. They reach
            // every list of Code until they are removed, so the handler is detached at the end.
            SortableBindingList<Code>.AddCustomSortedColumn("Text");
            CustomSort byLength = args =>
            {
                // Like GridFormatter's sorts: the comparison is reversed for an ascending sort.
                int result = ((Code)args.Value1).Text.Length.CompareTo(((Code)args.Value2).Text.Length);
                args.SortResult = args.Direction == ListSortDirection.Ascending ? -result : result;
                args.Handled = true;
            };
            SortableBindingList<Code>.SortEvent += byLength;
            // Rank is 3 minus the index, so ccc, a and bb get 3, 2 and 1.
            var list = SortableBindingList<Code>.GetList(new[] { "ccc", "a", "bb" }.Select((t, i) => new Code { Text = t, Rank = 3 - i }));
            IBindingList bindingList = list;
            var properties = TypeDescriptor.GetProperties(typeof(Code));

            bindingList.ApplySort(properties["Text"], ListSortDirection.Ascending);
            Assert.Equal(new[] { "a", "bb", "ccc" }, list.Select(c => c.Text));
            bindingList.ApplySort(properties["Text"], ListSortDirection.Descending);
            Assert.Equal(new[] { "ccc", "bb", "a" }, list.Select(c => c.Text));

            // A property that was not registered sorts by its values.
            bindingList.ApplySort(properties["Rank"], ListSortDirection.Ascending);
            // The list is ccc, bb, a before this sort, and sorting by Rank gives bb, a, ccc, whose
            // ranks are 1, 2, 3.
            Assert.Equal(new[] { 1, 2, 3 }, list.Select(c => c.Rank));
            SortableBindingList<Code>.SortEvent -= byLength;
        }
    }
}
