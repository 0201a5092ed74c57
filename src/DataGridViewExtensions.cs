/*
 * Extension helpers for a WinForms DataGridView that map rows to their data-bound objects
 * (selected, unselected, all, or under the mouse), pick a row colour by index parity, and flip a
 * boolean cell after a click.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace com.mivenia.framework.common.ui
{
    public static class DataGridViewExtensions
    {
        public static IEnumerable<object> SelectedItems(this DataGridView dataGridView)
        {
            return dataGridView.SelectedRows.OfType<DataGridViewRow>().Select(r => r.DataBoundItem);
        }

        /// <summary>
        /// Runs lazily, so selection is read when the caller enumerates, not when this is called.
        /// </summary>
        public static IEnumerable<object> UnSelectedItems(this DataGridView dataGridView)
        {
            foreach (var row in dataGridView.Rows)
            {
                var r = row as DataGridViewRow;
                if (r != null && !r.Selected)
                    yield return r.DataBoundItem;
            }
        }

        public static IEnumerable<object> AllItems(this DataGridView dataGridView)
        {
            return dataGridView.Rows.OfType<DataGridViewRow>().Select(r => r.DataBoundItem);
        }

        /// <summary>
        /// Even indexes get pairColor and odd ones impairColor: index 0 gives pairColor, index 3
        /// gives impairColor.
        /// </summary>
        public static Color Alternate(this DataGridViewRow row, Color pairColor, Color impairColor)
        {
            if (row.Index % 2 != 0)
                return impairColor;

            return pairColor;
        }

        public static object HoveredItem(this DataGridView dataGridView, int? upToColumnIndex)
        {
            Assert.AssertNotNull(dataGridView, "grid must not be null");
            if (dataGridView == null)
                return null;
            // Cursor.Position is in screen coordinates, while HitTest needs client coordinates.
            var relativeMousePosition = dataGridView.PointToClient(Cursor.Position);
            var hitTest = dataGridView.HitTest(relativeMousePosition.X, relativeMousePosition.Y);
            // A negative RowIndex means no data row was hit, such as a header; with
            // upToColumnIndex 2, a hit in column 3 also yields null.
            if ((hitTest.RowIndex < 0) || (upToColumnIndex.HasValue && hitTest.ColumnIndex > upToColumnIndex.Value))
                return null;
            var row = dataGridView.Rows[hitTest.RowIndex];
            return row.DataBoundItem;
        }

        public static object HoveredItem(this DataGridView dataGridView)
        {
            return HoveredItem(dataGridView, null);
        }

        public static bool ToggleCheckCell(this DataGridView dataGridView, DataGridViewCellEventArgs e, int columnIndex)
        {
            // False tells the caller that nothing was toggled.
            if (dataGridView == null || e.RowIndex < 0 || e.ColumnIndex != columnIndex)
                return false;
            var cell = dataGridView.Rows[e.RowIndex].Cells[columnIndex];
            if (cell == null)
                return false;

            var row = dataGridView.Rows[cell.RowIndex];
            // EditedFormattedValue includes a pending checkbox edit; the cast requires a bool.
            var value = (bool)cell.EditedFormattedValue;
            row.Cells[cell.ColumnIndex].Value = !value;

            return true;
        }
    }
}
