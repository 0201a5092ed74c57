using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Linq;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using Color = System.Drawing.Color;
using Font = System.Drawing.Font;
using FontStyle = System.Drawing.FontStyle;
using GraphicsUnit = System.Drawing.GraphicsUnit;
using SystemColors = System.Drawing.SystemColors;

namespace com.mivenia.framework.common.ui
{
    /// <summary>
    /// <para>Der <c>GridFormatter</c> formatiert ein <c>DataGridView</c> gemäß definierter Konvention.</para>
    /// 
    /// Die Funktionsweise des <c>GridFormatter</c> ist wie folgt:
    /// <list type="bullet">
    /// <item><description>Das Grid erhält ein einheitliches Aussehen (Zeilenformat, Farben, Schrift).</description></item>
    /// <item><description>Änderungen an Checkbox-Zellen werden über <c>CheckBoxChanged</c> gemeldet.</description></item>
    /// <item><description>Operationen auf den (nicht) ausgewählten Zeilen werden über
    /// <c>BusinessObjectOperationExcuted</c> gemeldet.</description></item>
    /// <item><description>Sortierung und aktuelle Zelle werden nach einem Wechsel der Datenquelle wiederhergestellt.</description></item>
    /// <item><description>Für einzelne Eigenschaften können benutzerdefinierte Sortier-Verfahren registriert werden.</description></item>
    /// </list>
    /// </summary>
    public class GridFormatter
    {
        /// <summary>
        /// Der Logger der Applikation.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof (GridFormatter));

        /// <summary>
        /// Check Status eines BO geändert.
        /// </summary>
        /// <param name="view">Das Grid.</param>
        /// <param name="row">Die Row.</param>
        /// <param name="cell">Die Zelle.</param>
        /// <param name="newValue">Der angeklickte Wert.</param>
        public delegate void ObjectCheckedEventHandler(DataGridView view, DataGridViewRow row, DataGridViewCell cell, bool newValue);

        /// <summary>
        /// BO Operation ausgeführt.
        /// </summary>
        /// <param name="businessObjects">The business objects.</param>
        /// <param name="operation">Die Operation.</param>
        /// <param name="sender">Das Control.</param>
        public delegate void ObjectOperationEventHandler(object[] businessObjects, String operation, object sender);

        /// <summary>
        /// Die Art des benutzerdefinierten Sortier-Verfahrens einer Eigenschaft.
        /// </summary>
         public enum CustomSortMethod
         {
             SortIntegers,
             SortStrings,
             SortDates
         }

        /// <summary>
        /// Stands in for null or empty strings in descending sorts. Any real value that compares
        /// above it under String.Compare sorts beyond the empty ones.
        /// </summary>
        private const string AlphaMaxValue = "ZZZZZZZZZZ";
        private const string AlphaMinValue = "";

        /// <summary>
        /// Das Event, an dessen sich die Applikation registriert.
        /// </summary>
        public static event ObjectCheckedEventHandler CheckBoxChanged;

        /// <summary>
        /// Das Event, an dessen sich die Applikation registriert.
        /// </summary>
        public static event ObjectOperationEventHandler BusinessObjectOperationExcuted;

        /// <summary>
        /// Check State hat sich geändert.
        /// </summary>
        private static void OnCheckBoxChanged(DataGridView view, DataGridViewRow row, DataGridViewCell cell, bool newValue)
        {
            // The null check keeps raising the event safe when no handler is attached.
            if (CheckBoxChanged != null) CheckBoxChanged(view, row, cell, newValue);
        }

        /// <summary>
        /// Am Grid wurde eine Aktion ausgeführt.
        /// </summary>
        private static void OnBusinessObjectOperationExcuted(Object[] businessObjects, String operation, Object sender)
        {
            if (BusinessObjectOperationExcuted != null) BusinessObjectOperationExcuted(businessObjects, operation, sender);
        }

        /// <summary>
        /// Formatiert das Grid gemäß definierter Konvention.
        /// </summary>
        public static void ApplyDefaultGridStyle(DataGridView grid)
        {
            using (LogManager.GetTracer(Logger))
            {
                ApplyDefaultGridStyle(grid, true);
            }
        }

        /// <summary>
        /// Formatiert das Grid gemäß definierter Konvention.
        /// </summary>
        /// <param name="handleEvents">If <c>True</c> dann wird
        /// die vordefinierte EventHandler Logik verwendet.</param>
        public static void ApplyDefaultGridStyle(DataGridView grid, bool handleEvents)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Alternierendes Zeilenformat.
                var alternateCellStyle = new DataGridViewCellStyle
                                            {
                                                BackColor = Color.WhiteSmoke,
                                                ForeColor = SystemColors.ControlText
                                            };

                // Format der <b>DataGridView</b>  Standard-Zelle, welches das Standard-Aussehen der Zellen in der <b>
                // DataGridView</b> definiert.
                var dataGridViewCellStyle = new DataGridViewCellStyle
                                            {
                                                Alignment = DataGridViewContentAlignment.MiddleLeft,
                                                BackColor = SystemColors.Window,
                                                Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular,
                                                                GraphicsUnit.Point, 0),
                                                ForeColor = SystemColors.ControlText,
                                                SelectionBackColor = Color.LightSteelBlue,
                                                SelectionForeColor = SystemColors.ControlText,
                                                WrapMode = DataGridViewTriState.True
                                            };


                foreach (DataGridViewColumn x in grid.Columns)
                {
                    if (x is DataGridViewCheckBoxColumn)
                    {
                        // Check box columns are made sortable by clicking the header, and get a
                        // darker selection colour than the grid default.
                        x.SortMode = DataGridViewColumnSortMode.Automatic;
                        x.DefaultCellStyle.SelectionBackColor = Color.SteelBlue;
                    }
                }

                // Einstellungen für das DataGridView
                grid.AllowUserToAddRows = false;
                grid.AllowUserToDeleteRows = false;
                grid.AllowUserToResizeRows = false;
                grid.AlternatingRowsDefaultCellStyle = alternateCellStyle;
                // Columns must be defined in advance. A data source does not add columns.
                grid.AutoGenerateColumns = false;

                // Column Size wird immer an den Grid Size angepasst.
                grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

                // Row Size wird an den Rows Content automatisch angepasst.
                grid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;

                grid.BackgroundColor = SystemColors.Control;
                grid.BorderStyle = BorderStyle.None;
                grid.CellBorderStyle = DataGridViewCellBorderStyle.Single;
                // With validation off, focus can leave the grid without raising Validating.
                grid.CausesValidation = false;
                grid.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
                grid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
                grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                grid.DefaultCellStyle = dataGridViewCellStyle;
                grid.MultiSelect = false;
                grid.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
                grid.RowHeadersVisible = false;
                grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                grid.ShowCellErrors = false;
                grid.ShowCellToolTips = false;
                grid.ShowEditingIcon = false;
                grid.ShowRowErrors = false;

                // When false, none of the click, check box, wheel, Ctrl+A or sort and current-cell
                // restoring behaviour is attached. Only the look is applied.
                if (handleEvents)
                {
                    // Nothing stops attaching these handlers twice when this is called again on
                    // the same grid, which would duplicate every notification.
                    grid.CellFormatting += GridCellFormatting;
                    grid.CellClick += GridCellClick;
                    grid.CellValueChanged += GridCellValueChanged;
                    grid.MouseWheel += MouseWheelHandler;
                    grid.Disposed += GridDisposed;
                    grid.Sorted += GridSorted;
                    // CellClick gets a second handler, which records the current cell position for
                    // restoring after a data source change.
                    grid.CellClick += GridCurrentCellClick;
                    grid.DataSourceChanged += GridDataSourceChanged;
                    grid.KeyUp += GridKeyUp;
                }
            }
        }

        private static void GridKeyUp(Object sender, KeyEventArgs e)
        {
            //On Ctrl-A select all rows in a MultiSelect grid pressing ctrl-a
            if (e.KeyCode == Keys.A && (e.Modifiers & Keys.Control) != 0 && (e.Modifiers & Keys.Shift) == 0)
            {
                var grid = sender as DataGridView;
                Assert.AssertNotNull(grid, "grid must not be null");
                if (grid == null) return;

                grid.SelectAll();
            }
        }

        /// <summary>
        /// Holds the per-grid sort column, direction and current cell position, kept in grid.Tag.
        /// Either constructor fills only one half. The other half stays at its defaults: a null
        /// column, ascending, or row and column index 0.
        /// </summary>
        private class GridStatusInformation
        {
            public GridStatusInformation(DataGridViewColumn column, ListSortDirection direction)
            {
                Column = column;
                Direction = direction;
            }

            public GridStatusInformation(DataGridViewCell currentCell)
            {
                CurrentRowIndex = currentCell.RowIndex;
                CurrentColumnIndex = currentCell.ColumnIndex;
            }

            public ListSortDirection Direction { get; set; }
            public DataGridViewColumn Column { get; set; }
            public int CurrentRowIndex { get; set; }
            public int CurrentColumnIndex { get; set; }
        }

        private static void GridDataSourceChanged(Object sender, EventArgs e)
        {
            var grid = sender as DataGridView;
            Assert.AssertNotNull(grid, "grid must not be null");
            if (grid == null) return;

            // State survives a data source change only through grid.Tag. If the application puts
            // anything else in Tag, the "as" cast yields null and nothing is restored.
            var information = grid.Tag as GridStatusInformation;
            if (information != null)
            {
                if (information.Column != null)
                {
                    // The handler is detached while re-sorting so that this programmatic sort does
                    // not run GridSorted and overwrite the stored column and direction in the
                    // middle of a restore.
                    grid.Sorted -= GridSorted; //not a recursion happening
                    grid.Sort(information.Column, information.Direction);
                    grid.Sorted += GridSorted;
                }
                // The stored indices come from the previous data source, so each is range-checked
                // against the new rows and cells. A reload with fewer rows, or a grid with no
                // stored cell (indices still 0 from the sort-only constructor), is handled by this
                // check rather than by an exception.
                if (information.CurrentRowIndex >= 0 && information.CurrentColumnIndex >= 0 && grid.Rows.Count > information.CurrentRowIndex &&
                    grid.Rows[information.CurrentRowIndex].Cells.Count > information.CurrentColumnIndex)
                {
                    grid.CurrentCell = grid.Rows[information.CurrentRowIndex].Cells[information.CurrentColumnIndex];
                }
            }
        }

        /// <summary>
        /// Updates the existing Tag object in place so the current-cell half already stored is
        /// kept. Otherwise it creates a new object holding only the sort half.
        /// </summary>
        private static void UpdateSortedTag(Control grid, DataGridViewColumn sortedColumn, ListSortDirection sortDirection)
        {
            var information = grid.Tag as GridStatusInformation;
            if (information != null)
            {
                information.Column = sortedColumn;
                information.Direction = sortDirection;
            }
            else
            {
                grid.Tag = new GridStatusInformation(sortedColumn, sortDirection);
            }
        }

        /// <summary>
        /// Mirrors UpdateSortedTag for the current cell. When there is no current cell, nothing is
        /// stored or overwritten.
        /// </summary>
        private static void UpdateCurrentCell(DataGridView grid)
        {
            var information = grid.Tag as GridStatusInformation;
            if (information != null)
            {
                if (grid.CurrentCell != null)
                {
                    information.CurrentRowIndex = grid.CurrentCell.RowIndex;
                    information.CurrentColumnIndex = grid.CurrentCell.ColumnIndex;
                }
            }
            else
            {
                if (grid.CurrentCell != null) grid.Tag = new GridStatusInformation(grid.CurrentCell);
            }
        }

        private static void GridSorted(Object sender, EventArgs e)
        {
            var grid = sender as DataGridView;
            Assert.AssertNotNull(grid, "grid must not be null");
            if (grid == null) return;

            // SortedColumn may be null when the grid is sorted programmatically without a column.
            // The null is stored as is, and GridDataSourceChanged then skips the re-sort.
            DataGridViewColumn sortedColumn = grid.SortedColumn;
            // Every SortOrder other than Ascending, including None, is recorded as Descending.
            UpdateSortedTag(grid, sortedColumn, grid.SortOrder == SortOrder.Ascending
                                         ? ListSortDirection.Ascending
                                         : ListSortDirection.Descending);
        }

        private static void GridCurrentCellClick(Object sender, EventArgs e)
        {
            var grid = sender as DataGridView;
            if (grid == null) return;
            UpdateCurrentCell(grid);
        }

        /// <summary>
        /// Registers a custom sort method
        /// </summary>
        /// <param name="bindingListTemplate">The CustomSortableBindingList for whose attribute this method is to be attached</param>
        /// <param name="propertyName">The attribute for whom this sorting is to be done</param>
        /// <param name="sortMethod">The type of sorting necessary</param>
        public static void RegisterSortMethod(Type bindingListTemplate, String propertyName, CustomSortMethod sortMethod)
        {
            using (LogManager.GetTracer(Logger))
            {
                //adding column name in case customBindingList
                bindingListTemplate.GetMethod("AddCustomSortedColumn").Invoke(null, new Object[] { propertyName });

                // The dictionary is keyed only by property name and shared across every registered
                // list type. Registering the same name again replaces its sort method for all
                // lists.
                PropertyName2SortType[propertyName] = sortMethod;
                // The dispatcher is hooked once per list type, so repeated registrations on one
                // type do not make SortDispatcher run several times per comparison.
                if (BindinglistTypeDispatchers.Contains(bindingListTemplate)) return;
                BindinglistTypeDispatchers.Add(bindingListTemplate);
                var method = bindingListTemplate.GetEvent("SortEvent");
                // The handler is attached with a null target, so SortEvent must be a static event
                // on the template type.
                method.AddEventHandler(null, new CustomSort(SortDispatcher));
            }
        }

        /// <summary>
        /// Dieser Dispatcher ermittelt anhand der Zuordnungs-Tabelle der Eigenschaftsnamen das registrierte
        /// Sortier-Verfahren und ruft die entsprechende Vergleichs-Methode auf.
        /// </summary>
        /// <param name="args">The list sort compare event args.</param>
        private static void SortDispatcher(SortableBindingListSortCompareEventArgs args)
        {
            // Throws KeyNotFoundException if the list raises SortEvent for a column that was never
            // registered here.
            var method = PropertyName2SortType[args.ColumnName];
            switch (method)
            {
                case CustomSortMethod.SortIntegers:
                    SortNullableIntegers(args, args.ColumnName);
                    break;
                case CustomSortMethod.SortStrings:

                    SortNullableStrings(args, args.ColumnName);
                    break;

                case CustomSortMethod.SortDates:
                    SortNullableDates(args, args.ColumnName);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

        }

        private static void GridDisposed(Object sender, EventArgs e)
        {
            var grid = sender as DataGridView;
            Assert.AssertNotNull(grid, "grid must not be null");
            if (grid == null) return;
            // Only the formatting, click and value-changed handlers are removed here. The others
            // stay attached to the disposed grid.
            grid.CellFormatting -= GridCellFormatting;
            grid.CellClick -= GridCellClick;
            grid.CellValueChanged -= GridCellValueChanged;
        }

        /// <summary>
        /// Handles the CellFormatting event of the grid for the purpose of inverting
        /// the coloring of the current cell. Be carefull SelectionBackColor aka 
        /// CellStyle.BackColor are the Properties of selected Cells while
        /// Color and Backcolor are the properties of the Cells otherwise.. 
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellFormattingEventArgs"/> instance containing the event data.</param>
        private static void GridCellFormatting(Object sender, DataGridViewCellFormattingEventArgs e)
        {
            var grid = sender as DataGridView;
            if (grid == null || grid.CurrentCell == null) return;
            // Only the current cell gets the highlight colours: steel blue on white when
            // read-only, blue on pale green when editable. Every other cell is reset to the grid
            // defaults, because CellStyle in this event is reused between cells.
            if (e.RowIndex == grid.CurrentCell.RowIndex && e.ColumnIndex == grid.CurrentCell.ColumnIndex)
            {
                if (grid.CurrentCell.ReadOnly)
                {
                    e.CellStyle.SelectionBackColor = Color.SteelBlue;
                    e.CellStyle.SelectionForeColor = Color.White;
                }
                else
                {
                    e.CellStyle.SelectionBackColor = Color.PaleGreen;
                    e.CellStyle.SelectionForeColor = Color.Blue;
                }
            }
            else
            {
                e.CellStyle.SelectionBackColor = grid.DefaultCellStyle.SelectionBackColor;
                e.CellStyle.SelectionForeColor = grid.DefaultCellStyle.SelectionForeColor;
            }
        }

        /// <summary>
        /// Handles the CellClick event of the grid (Check-Mark Checked/Unchecked).
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellEventArgs"/> instance containing the event data.</param>
        private static void GridCellClick(Object sender, DataGridViewCellEventArgs e)
        {
            UpdateDataSourceOnCheckBoxChange(sender, e, true);
        }

        /// <summary>
        /// Handles the CellValueChanged event of the grid for the purpose
        /// of synchronizing the Checkbox-Status between selected Items on ctrl.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellEventArgs"/> instance containing the event data.</param>
        private static void GridCellValueChanged(Object sender, DataGridViewCellEventArgs e)
        {
            UpdateDataSourceOnCheckBoxChange(sender, e, false);
        }

        /// <summary>
        /// One method serves two events. On CellClick (toggle true) EditedFormattedValue still
        /// holds the value before the click, so it is inverted. On CellValueChanged the value is
        /// already new and is reported as is.
        /// </summary>
        private static void UpdateDataSourceOnCheckBoxChange(Object sender, DataGridViewCellEventArgs e, bool toggle)
        {
            // Header clicks arrive with index -1 and are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            var view = sender as DataGridView;
            Assert.AssertNotNull(view, "grid must not be null");
            if (view == null) return;
            DataGridViewCell cell = view.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (cell == null) return;

            if (cell is DataGridViewCheckBoxCell)
            {
                DataGridViewRow row = view.Rows[cell.RowIndex];
                // The cast requires the check box cell to format to a Boolean. A three-state
                // column formatting to CheckState would throw InvalidCastException here.
                Boolean currentValue = (Boolean) cell.EditedFormattedValue;
                Boolean newValue = toggle ? !currentValue : currentValue;
                OnCheckBoxChanged(view, row, cell, newValue);

                // With MultiSelect, the clicked row is reported a second time if it is also
                // selected, so handlers must tolerate duplicate notifications for the same row.
                if (view.MultiSelect)
                {
                    foreach (DataGridViewRow selectedRow in view.SelectedRows)
                    {
                        OnCheckBoxChanged(view, selectedRow, cell, newValue);
                    }
                }

                // Committing the edit after a click pushes the toggled value into the cell, which
                // raises CellValueChanged and a second CheckBoxChanged with the same value.
                if (toggle) view.EndEdit();
            }
        }

        public static void ExecuteOperation(DataGridView grid, String operation)
        {
            // Null entries are dropped, so handlers may receive an empty array when nothing
            // non-null is selected.
            Object[] objects = grid.SelectedItems().WhereNotNull().ToArray();
            OnBusinessObjectOperationExcuted(objects, operation, grid);
        }

        public static void ExecuteOperation(DataGridView grid, String operation, Boolean unselected)
        {
            if (!unselected)
            {
                ExecuteOperation(grid, operation);
            }
            else
            {
                // Raises the same event as for selected rows. Handlers cannot tell from the
                // arguments whether the objects were selected or not selected.
                Object[] objects = grid.UnSelectedItems().WhereNotNull().ToArray();
                OnBusinessObjectOperationExcuted(objects, operation, grid);
            }
        }

        private static void MouseWheelHandler(Object sender, MouseEventArgs e)
        {
            var grid = sender as DataGridView;
            Assert.AssertNotNull(grid, "grid must not be null");
            if (grid == null) return;
            // An empty grid has no row to scroll to, and FirstDisplayedScrollingRowIndex cannot be
            // set.
            if (grid.Rows.Count == 0) return;
            // The rows are scrolled here, so the grid's own wheel scrolling is skipped.
            var handledArgs = e as HandledMouseEventArgs;
            if (handledArgs != null) handledArgs.Handled = true;
            /**
             * It is called when the mouse wheel is rotated. 
             * Positive numbers indicate scrolling up/away from you, 
             * negative numbers indicate scrolling down/towards you.
             * 
             * One click of the wheel will result in a offset of 120 which
             * is too coarse here. This is why we need some refinement. 
             **/
            var currentIndex = grid.FirstDisplayedScrollingRowIndex;

            // The system "lines per notch" setting is used as rows per wheel event regardless of
            // the size of Delta. With 3 lines and the first visible row at 10, one notch down
            // shows row 13 first.
            var verticalScrollChange = SystemInformation.MouseWheelScrollLines;
            // Normal scrolling... 
            if (e.Delta > 0)
            {
                // der Wert darf nicht vor den Anfang des Grids zurueckfallen
                grid.FirstDisplayedScrollingRowIndex = Math.Max(0, currentIndex - verticalScrollChange);
            }
            else if (e.Delta < 0)
            {
                // Clamped to the last row index, because assigning an index past the rows throws
                // ArgumentOutOfRangeException. Rows.Count is known to be at least 1 here.
                grid.FirstDisplayedScrollingRowIndex = Math.Min(grid.Rows.Count - 1, currentIndex + verticalScrollChange);
            }
        }

        /// <summary>
        /// Vergleicht 2 Integers einer Eigenschaft der beiden Objekte. NULL-Werte und nicht konvertierbare
        /// Werte erhalten je nach Sortierrichtung den Maximal- bzw. Minimalwert.
        /// </summary>
        /// <param name="args">The GridSortEventArgs.</param>
        /// <param name="propertyName">The name of property.</param>
        private static void SortNullableIntegers(SortableBindingListSortCompareEventArgs args, String propertyName)
        {
            try
            {
                object o = args.Value1;
                object p = args.Value2;

                // choose high values for descending order and low values otherwise for NULL values
                var x = args.Direction == ListSortDirection.Descending ? Int32.MaxValue : Int32.MinValue;
                var y = args.Direction == ListSortDirection.Descending ? Int32.MaxValue : Int32.MinValue;
                if (o != null)
                {
                    // The property is looked up afresh for each value through TypeDescriptor, so
                    // the two objects may be of different types as long as both expose the
                    // property. A missing property throws KeyNotFoundException, which the catch
                    // below only logs, leaving Handled false.
                    var properties = TypeDescriptor.GetProperties(o).Cast<PropertyDescriptor>().ToDictionary(pr => pr.Name);
                    var value = properties[propertyName].GetValue(o);
                    if (value != null)
                        x = ConvertToInteger(value, args.Direction == ListSortDirection.Descending ? Int32.MaxValue : Int32.MinValue);
                }
                if (p != null)
                {
                    var properties = TypeDescriptor.GetProperties(p).Cast<PropertyDescriptor>().ToDictionary(pr => pr.Name);
                    var value = properties[propertyName].GetValue(p);
                    if (value != null)
                        y = ConvertToInteger(value, args.Direction == ListSortDirection.Descending ? Int32.MaxValue : Int32.MinValue);
                }

                // An explicit three-way comparison avoids the overflow that x - y would hit with
                // Int32.MinValue and Int32.MaxValue.
                var compareResult = x > y ? +1 : x < y ? -1 : 0;
                // Ergebnis fuer aufsteigende Sortierung umkehren
                if (args.Direction == ListSortDirection.Ascending) compareResult = compareResult * -1;
                args.SortResult = compareResult;
                args.Handled = true;
            }
            catch (Exception e)
            {
                Logger.Error("Probem in SortNullableIntegers: " + e.Message);
            }
        }

        /// <summary>
        /// Vergleicht 2 Strings einer Eigenschaft der beiden Objekte. NULL-Werte und leere Werte
        /// erhalten je nach Sortierrichtung den Maximal- bzw. Minimalwert.
        /// </summary>
        /// <param name="args">The GridSortEventArgs.</param>
        /// <param name="propertyName">The name of property.</param>
        private static void SortNullableStrings(SortableBindingListSortCompareEventArgs args, String propertyName)
        {
            try
            {
                var o = args.Value1;
                var p = args.Value2;

                // NULL values get the max or min value depending on the sort direction
                var x = args.Direction == ListSortDirection.Descending ? AlphaMaxValue : AlphaMinValue;
                var y = args.Direction == ListSortDirection.Descending ? AlphaMaxValue : AlphaMinValue;

                if (o != null)
                {
                    var properties = TypeDescriptor.GetProperties(o).Cast<PropertyDescriptor>().ToDictionary(pr => pr.Name);
                    object value = properties[propertyName].GetValue(o);
                    // A null property value becomes an empty string here and is then replaced
                    // below by the same extreme as a null object.
                    x = value != null ? value.ToString() : String.Empty;
                }

                if (p != null)
                {
                    var properties = TypeDescriptor.GetProperties(p).Cast<PropertyDescriptor>().ToDictionary(pr => pr.Name);
                    object value = properties[propertyName].GetValue(p);
                    y = value != null ? value.ToString() : String.Empty;
                }

                if (String.IsNullOrEmpty(x)) x = args.Direction == ListSortDirection.Descending ? AlphaMaxValue : AlphaMinValue;
                if (String.IsNullOrEmpty(y)) y = args.Direction == ListSortDirection.Descending ? AlphaMaxValue : AlphaMinValue;

                // String.Compare uses the current culture, so the order of real values against
                // "ZZZZZZZZZZ" depends on culture and case.
                int compareResult = String.Compare(x, y);

                // Ergebnis fuer aufsteigende Sortierung umkehren
                if (args.Direction == ListSortDirection.Ascending) compareResult = compareResult * -1;

                args.SortResult = compareResult;
                args.Handled = true;
            }
            catch (Exception e)
            {
                Logger.Error("Probem in SortNullableStrings: " + e.Message);
            }
        }

        /// <summary>
        /// Vergleicht 2 Datumswerte einer Eigenschaft der beiden Objekte. NULL-Werte und nicht konvertierbare
        /// Werte erhalten je nach Sortierrichtung das Maximal- bzw. Minimaldatum.
        /// </summary>
        /// <param name="args">The GridSortEventArgs.</param>
        /// <param name="propertyName">The name of property.</param>
        private static void SortNullableDates(SortableBindingListSortCompareEventArgs args, String propertyName)
        {
            try
            {
                DateTime maxDate = DateTime.MaxValue;
                DateTime minDate = DateTime.MinValue;

                Object o = args.Value1;
                Object p = args.Value2;

                // NULL values get the max or min date depending on the sort direction
                var x = args.Direction == ListSortDirection.Descending ? maxDate : minDate;
                var y = args.Direction == ListSortDirection.Descending ? maxDate : minDate;
                if (o != null)
                {
                    var properties = TypeDescriptor.GetProperties(o).Cast<PropertyDescriptor>().ToDictionary(pr => pr.Name);
                    var value = properties[propertyName].GetValue(o);
                    // Unparseable values get the same extreme date as nulls.
                    if (value != null) x = ConvertToDate(value, args.Direction == ListSortDirection.Descending ? maxDate : minDate);
                }
                if (p != null)
                {
                    var properties = TypeDescriptor.GetProperties(p).Cast<PropertyDescriptor>().ToDictionary(pr => pr.Name);
                    var value = properties[propertyName].GetValue(p);
                    if (value != null) y = ConvertToDate(value, args.Direction == ListSortDirection.Descending ? maxDate : minDate);
                }


                // DateTime.Compare looks only at ticks, so values of different Kind with equal
                // ticks count as equal.
                var compareResult = DateTime.Compare(x, y);

                // Ergebnis fuer aufsteigende Sortierung umkehren
                if (args.Direction == ListSortDirection.Ascending) compareResult = compareResult * -1;

                args.SortResult = compareResult;
                args.Handled = true;
            }
            catch (Exception e)
            {
                Logger.Error("Probem in SortNullableDates: " + e.Message);
            }
        }

        private static DateTime ConvertToDate(Object value, DateTime defaultValue)
        {
            // A boxed DateTime is taken directly. Every other type goes through its ToString text.
            if (value is DateTime) return (DateTime)value;

            DateTime result;
            DateInformation dateInfo;
            // The application's DateInformation format is tried before DateTime.TryParse. A
            // precise date wins over an approximated one, and a parse with neither falls through
            // to DateTime.TryParse.
            if (DateInformation.TryParse(value.ToString(), out dateInfo))
            {
                if (dateInfo.PreciseDate != null) return (DateTime)dateInfo.PreciseDate;
                if (dateInfo.ApproximatedDate != null) return (DateTime)dateInfo.ApproximatedDate;
            }
            if (DateTime.TryParse(value.ToString(), out result))
            {
                return result;
            }
            return defaultValue;
        }

        private static int ConvertToInteger(Object value, int defaultValue)
        {
            // Only a boxed int matches. Other numeric types such as long or decimal go through
            // Converter below.
            if (value is int) return (int)value;

            if (value is String)
            {
                var str = value as String;
                // An empty string is treated like null and gets the direction-dependent extreme.
                if (String.IsNullOrEmpty(str)) return defaultValue;

                int result;
                if (Int32.TryParse(str, out result))
                {
                    return result;
                }
            }

            try
            {
                // Reached for non-string values and for strings that Int32.TryParse rejects.
                // Failures are logged and mapped to the default.
                return Converter.ConvertFrom<int>(value);
            }
            catch (Exception e)
            {
                Logger.Error("ConvertToInteger mit " + value + " liefert: " + e.Message);

            }

            return defaultValue;
        }

        // Keeps information of registered sort methods for attributes
        private static readonly Dictionary<string, CustomSortMethod> PropertyName2SortType = new Dictionary<String, CustomSortMethod>();

        private static readonly List<Type> BindinglistTypeDispatchers = new List<Type>();
    }
}
