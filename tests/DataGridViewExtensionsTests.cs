/*
 * Checks the DataGridView extensions on a GridTestForm holding named GridItems: which items count
 * as selected, unselected or all, the two-colour alternation by row index, the item under the
 * mouse pointer, and toggling a check box cell. The Forms collection runs these one at a time,
 * which the hover test needs since it moves the real cursor.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace com.mivenia.framework.common.ui.Tests
{
    using Assert = Xunit.Assert;

    [Collection("Forms")]
    public class DataGridViewExtensionsTests
    {
        [Fact]
        public void ItemsFollowTheSelectionWhenEnumerated()
        {
            using (var test = new GridTestForm(false, GridTestForm.Named("a", "b", "c")))
            {
                var grid = test.Grid;
                grid.CurrentCell = grid.Rows[0].Cells[0];
                // Taken while row 0 is current but enumerated after row 2 becomes current, so the
                // expected a and b show the result is worked out at enumeration.
                var unselected = grid.UnSelectedItems();
                grid.CurrentCell = grid.Rows[2].Cells[0];

                Assert.Equal(new[] { "c" }, grid.SelectedItems().Cast<GridItem>().Select(i => i.Name));
                Assert.Equal(new[] { "a", "b" }, unselected.Cast<GridItem>().Select(i => i.Name));
                Assert.Equal(3, grid.AllItems().Count());
            }
        }

        [Fact]
        public void AlternateGivesEvenRowsThePairColour()
        {
            using (var test = new GridTestForm(false, GridTestForm.Named("a", "b", "c")))
            {
                // Rows 0, 1 and 2 give Red, Blue, Red: even indexes take the first colour.
                var colours = test.Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Alternate(Color.Red, Color.Blue));
                Assert.Equal(new[] { Color.Red, Color.Blue, Color.Red }, colours);
            }
        }

        [Fact]
        public void HoveredItemIsTheRowUnderTheMouse()
        {
            using (var test = new GridTestForm(false, GridTestForm.Named("a", "b", "c")))
            {
                var grid = test.Grid;
                var cell = grid.GetCellDisplayRectangle(2, 1, false);
                Cursor.Position = grid.PointToScreen(new Point(cell.X + 2, cell.Y + 2));
                Assert.Equal("b", ((GridItem)grid.HoveredItem()).Name);
                Assert.Null(grid.HoveredItem(1));

                // Two pixels below the grid's top is the column header row, where no item lies.
                Cursor.Position = grid.PointToScreen(new Point(cell.X + 2, 2));
                Assert.Null(grid.HoveredItem());
            }
        }

        [Fact]
        public void ToggleCheckCellFlipsOnlyTheGivenColumnOfDataRows()
        {
            using (var test = new GridTestForm(false, GridTestForm.Named("a", "b")))
            {
                var grid = test.Grid;
                Assert.True(grid.ToggleCheckCell(new DataGridViewCellEventArgs(4, 1), 4));
                Assert.Equal(true, grid.Rows[1].Cells[4].Value);
                // Row -1 is the header row and column 0 is not the given column, so neither
                // toggles and row 0 keeps false.
                Assert.False(grid.ToggleCheckCell(new DataGridViewCellEventArgs(4, -1), 4));
                Assert.False(grid.ToggleCheckCell(new DataGridViewCellEventArgs(0, 0), 4));
                Assert.Equal(false, grid.Rows[0].Cells[4].Value);
            }
        }
    }
}
