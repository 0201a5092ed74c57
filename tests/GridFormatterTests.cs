/*
 * Tests GridFormatter on a GridTestForm: the default look, check box reports, Ctrl+A, mouse wheel
 * scrolling, current cell highlighting, keeping sort and current cell across a new data source,
 * handing objects to operations, and the registered integer, string and date sorts. Raise feeds
 * the form a named handler with prepared event arguments in place of real input. Handlers added to
 * GridFormatter's static events are removed after each test, so they collect no calls from later
 * tests.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace com.mivenia.framework.common.ui.Tests
{
    using Assert = Xunit.Assert;

    [Collection("Forms")]
    public class GridFormatterTests
    {
        /// <summary>
        /// The static constructor registers the three sorts once for
        /// SortableBindingList&lt;GridItem&gt;, before any test of the class runs; each is keyed by
        /// the list type and the property name.
        /// </summary>
        static GridFormatterTests()
        {
            GridFormatter.RegisterSortMethod(typeof(SortableBindingList<GridItem>), "Number", GridFormatter.CustomSortMethod.SortIntegers);
            GridFormatter.RegisterSortMethod(typeof(SortableBindingList<GridItem>), "Label", GridFormatter.CustomSortMethod.SortStrings);
            GridFormatter.RegisterSortMethod(typeof(SortableBindingList<GridItem>), "Born", GridFormatter.CustomSortMethod.SortDates);
        }

        [Fact]
        public void DefaultStyleWithoutEventsAppliesOnlyTheLook()
        {
            var reported = new List<bool>();
            GridFormatter.ObjectCheckedEventHandler handler = (v, r, c, value) => reported.Add(value);
            GridFormatter.CheckBoxChanged += handler;
            // With false as the first argument the grid gets the look checked below, yet the click
            // on check box column 4 must not raise CheckBoxChanged.
            using (var test = new GridTestForm(false, GridTestForm.Named("a", "b")))
            {
                var grid = test.Grid;
                Assert.False(grid.AllowUserToAddRows || grid.AllowUserToDeleteRows || grid.MultiSelect || grid.AutoGenerateColumns);
                Assert.Equal(DataGridViewSelectionMode.FullRowSelect, grid.SelectionMode);
                Assert.Equal(DataGridViewAutoSizeColumnsMode.Fill, grid.AutoSizeColumnsMode);
                Assert.Equal(Color.WhiteSmoke, grid.AlternatingRowsDefaultCellStyle.BackColor);
                Assert.Equal(DataGridViewColumnSortMode.Automatic, grid.Columns["Active"].SortMode);

                test.Raise("OnCellClick", new DataGridViewCellEventArgs(4, 0));
                Assert.Empty(reported);
            }
            GridFormatter.CheckBoxChanged -= handler;
        }

        [Fact]
        public void ClickOnCheckBoxCellReportsTheNewValue()
        {
            var reported = new List<bool>();
            GridFormatter.ObjectCheckedEventHandler handler = (v, r, c, value) => reported.Add(value);
            GridFormatter.CheckBoxChanged += handler;
            using (var test = new GridTestForm(true, GridTestForm.Named("a", "b")))
            {
                // Stands for the user's click on the unchecked box of the second row.
                test.Raise("OnCellClick", new DataGridViewCellEventArgs(4, 1));
                // A click on a text cell is no check box change.
                test.Raise("OnCellClick", new DataGridViewCellEventArgs(0, 1));
            }
            GridFormatter.CheckBoxChanged -= handler;
            // Only the check box click counts, and row b starts unchecked, so the one reported
            // value is true.
            Assert.Equal(new[] { true }, reported);
        }

        [Fact]
        public void CtrlASelectsAllRowsOfAMultiSelectGrid()
        {
            using (var test = new GridTestForm(true, GridTestForm.Named("a", "b", "c")))
            {
                test.Grid.MultiSelect = true;
                // Stands for the user releasing A while holding Ctrl.
                test.Raise("OnKeyUp", new KeyEventArgs(Keys.Control | Keys.A));
                Assert.Equal(3, test.Grid.SelectedRows.Count);
            }
        }

        [Fact]
        public void MouseWheelMovesByTheSystemLinesClampedAtBothEnds()
        {
            var items = GridTestForm.Named(Enumerable.Range(0, 30).Select(i => "p" + i).ToArray());
            using (var test = new GridTestForm(true, items))
            {
                var grid = test.Grid;
                // The step follows the user's wheel setting, so the expectations are built from it
                // rather than from a fixed count.
                int lines = SystemInformation.MouseWheelScrollLines;
                grid.FirstDisplayedScrollingRowIndex = 10;
                // Each stands for one notch of the user's mouse wheel, down (-120) or up (120).
                test.Raise("OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 5, 5, -120));
                Assert.Equal(10 + lines, grid.FirstDisplayedScrollingRowIndex);

                grid.FirstDisplayedScrollingRowIndex = 1;
                test.Raise("OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 5, 5, 120));
                // From row 1 a notch up of at least one line reaches or passes row 0, and the
                // index is held at 0.
                Assert.Equal(0, grid.FirstDisplayedScrollingRowIndex);

                grid.FirstDisplayedScrollingRowIndex = 28;
                // Read back, since the grid may not scroll as far as 28 when too few rows fit
                // below it; a notch down may then only stay put or move up to the last row, 29.
                int before = grid.FirstDisplayedScrollingRowIndex;
                test.Raise("OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 5, 5, -120));
                Assert.InRange(grid.FirstDisplayedScrollingRowIndex, before, 29);
            }
        }

        [Fact]
        public void CurrentCellIsHighlightedByItsReadOnlyState()
        {
            using (var test = new GridTestForm(true, GridTestForm.Named("a", "b")))
            {
                var grid = test.Grid;
                grid.CurrentCell = grid.Rows[1].Cells[0];
                // Row 1 is current with cell 0 editable: that cell gets PaleGreen, while another
                // cell of the row keeps the grid's default selection colour.
                Assert.Equal(Color.PaleGreen, Format(test, 0, 1).SelectionBackColor);
                Assert.Equal(grid.DefaultCellStyle.SelectionBackColor, Format(test, 1, 1).SelectionBackColor);

                grid.Columns[0].ReadOnly = true;
                // Once column 0 is read-only the current cell turns SteelBlue instead.
                Assert.Equal(Color.SteelBlue, Format(test, 0, 1).SelectionBackColor);
            }
        }

        private static DataGridViewCellStyle Format(GridTestForm test, int column, int row)
        {
            // A fresh style is passed in and read back, so the result shows only what the
            // formatting handler wrote.
            var style = new DataGridViewCellStyle();
            test.Raise("OnCellFormatting", new DataGridViewCellFormattingEventArgs(column, row, "x", typeof(string), style));
            return style;
        }

        [Fact]
        public void NewDataSourceKeepsTheUsersSortAndCurrentCell()
        {
            using (var test = new GridTestForm(true, GridTestForm.Named("b", "c", "a")))
            {
                var grid = test.Grid;
                grid.Sort(grid.Columns["Name"], ListSortDirection.Descending);
                grid.CurrentCell = grid.Rows[2].Cells[3];
                // Sorted by Name descending with the current cell at column 3, row 2, set and then
                // clicked as a user would.
                test.Raise("OnCellClick", new DataGridViewCellEventArgs(3, 2));

                grid.DataSource = SortableBindingList<GridItem>.GetList(GridTestForm.Named("x", "z", "w", "y"));
                // The four new names come back in the stored descending order and the current cell
                // returns to column 3, row 2, which still exists.
                Assert.Equal("z,y,x,w", test.Order());
                Assert.Equal(new Point(3, 2), grid.CurrentCellAddress);

                // Fewer rows than the stored current row: only the sort is restored.
                grid.DataSource = SortableBindingList<GridItem>.GetList(GridTestForm.Named("m", "n"));
                Assert.Equal("n,m", test.Order());
            }
        }

        [Fact]
        public void ExecuteOperationHandsOnSelectedOrUnselectedObjects()
        {
            var calls = new List<string>();
            GridFormatter.ObjectOperationEventHandler handler = (objects, operation, sender) =>
                calls.Add(operation + ":" + string.Join(",", objects.Cast<GridItem>().Select(i => i.Name)));
            GridFormatter.BusinessObjectOperationExcuted += handler;
            using (var test = new GridTestForm(true, GridTestForm.Named("a", "b", "c")))
            {
                test.Grid.CurrentCell = test.Grid.Rows[1].Cells[0];
                // Row 1 is current, so print gets b; the true flag hands on the unselected a and c
                // instead.
                GridFormatter.ExecuteOperation(test.Grid, "print");
                GridFormatter.ExecuteOperation(test.Grid, "rest", true);
            }
            GridFormatter.BusinessObjectOperationExcuted -= handler;
            Assert.Equal(new[] { "print:b", "rest:a,c" }, calls);
        }

        [Fact]
        public void IntegerSortPutsNullEmptyAndUnconvertibleFirst()
        {
            // Numbers are given as int, long, decimal and numeric text; the 3 blanks are null, "x"
            // and the empty text, which SortBy expects at the start.
            var items = new[]
            {
                new GridItem { Name = "30", Number = 30 }, new GridItem { Name = "null" },
                new GridItem { Name = "12", Number = "12" }, new GridItem { Name = "7", Number = 7L },
                new GridItem { Name = "x", Number = "x" }, new GridItem { Name = "100", Number = 100.0m },
                new GridItem { Name = "empty", Number = "" }
            };
            // Values compare by number, not by text, where "100.0" would precede "12"; in both
            // directions the blanks stay in front and only the numbers reverse.
            Assert.Equal("7,12,30,100", SortBy(items, "Number", ListSortDirection.Ascending, 3));
            Assert.Equal("100,30,12,7", SortBy(items, "Number", ListSortDirection.Descending, 3));
        }

        [Fact]
        public void StringSortPutsNullAndEmptyFirst()
        {
            var items = new[]
            {
                new GridItem { Name = "b", Label = "b" }, new GridItem { Name = "null" },
                new GridItem { Name = "a", Label = "a" }, new GridItem { Name = "empty", Label = "" },
                new GridItem { Name = "c", Label = "c" }
            };
            // Both directions keep null and the empty label in the first two places; only a, b and
            // c reverse.
            Assert.Equal("a,b,c", SortBy(items, "Label", ListSortDirection.Ascending, 2));
            Assert.Equal("c,b,a", SortBy(items, "Label", ListSortDirection.Descending, 2));
        }

        [Fact]
        public void DateSortReadsDateInformationAndPlainDates()
        {
            // The expected order matches reading "05.1950" as 1 May 1950, after "30.04.1950", and
            // "1949" as 1 January 1949, the ApproximatedDate DateInformation gives; the DateTime
            // value sorts among the parsed texts and "no date" joins null as a blank.
            var items = new[]
            {
                new GridItem { Name = "1950-05", Born = "05.1950" }, new GridItem { Name = "null" },
                new GridItem { Name = "1950-04-30", Born = "30.04.1950" }, new GridItem { Name = "1949", Born = "1949" },
                new GridItem { Name = "x", Born = "no date" }, new GridItem { Name = "2001", Born = new System.DateTime(2001, 2, 3) },
                new GridItem { Name = "1960", Born = "1960-01-02" }
            };
            Assert.Equal("1949,1950-04-30,1950-05,1960,2001", SortBy(items, "Born", ListSortDirection.Ascending, 2));
            Assert.Equal("2001,1960,1950-05,1950-04-30,1949", SortBy(items, "Born", ListSortDirection.Descending, 2));
        }

        /// <summary>
        /// Sorts the grid by the column, as a header click does, and returns the names after the
        /// first <paramref name="blanks"/>, which must be the items without a usable value.
        /// </summary>
        private static string SortBy(GridItem[] items, string column, ListSortDirection direction, int blanks)
        {
            // Each call builds its own form, so the ascending and descending runs both start from
            // the given order.
            using (var test = new GridTestForm(true, items))
            {
                test.Grid.Sort(test.Grid.Columns[column], direction);
                var names = test.Order().Split(',');
                // The blanks may come in any order among themselves, so they are only checked to
                // be among the blank names.
                Assert.All(names.Take(blanks), n => Assert.Contains(n, new[] { "null", "empty", "x" }));
                return string.Join(",", names.Skip(blanks));
            }
        }
    }
}
