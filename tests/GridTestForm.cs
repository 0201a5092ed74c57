using System;
using System.Linq;
using System.Windows.Forms;

namespace com.mivenia.framework.common.ui.Tests
{
    public class GridItem
    {
        public string Name { get; set; }
        public object Number { get; set; }
        public object Label { get; set; }
        public object Born { get; set; }
        public bool Active { get; set; }
    }

    /// <summary>
    /// A shown form with a grid whose columns are defined in advance, bound to a
    /// SortableBindingList of GridItem, as an application builds it.
    /// </summary>
    public sealed class GridTestForm : IDisposable
    {
        public readonly Form Form = new Form { Width = 400, Height = 250 };
        public readonly DataGridView Grid = new DataGridView { Dock = DockStyle.Fill };

        public GridTestForm(bool handleEvents, params GridItem[] items)
        {
            foreach (var name in new[] { "Name", "Number", "Label", "Born" })
            {
                Grid.Columns.Add(new DataGridViewTextBoxColumn { Name = name, DataPropertyName = name });
            }
            Grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Active", DataPropertyName = "Active" });
            Form.Controls.Add(Grid);
            GridFormatter.ApplyDefaultGridStyle(Grid, handleEvents);
            Grid.DataSource = SortableBindingList<GridItem>.GetList(items);
            Form.Show();
            Application.DoEvents();
        }

        public static GridItem[] Named(params string[] names)
        {
            return names.Select(n => new GridItem { Name = n }).ToArray();
        }

        public string Order()
        {
            return string.Join(",", Grid.AllItems().Cast<GridItem>().Select(i => i.Name));
        }

        /// <summary>
        /// Raises a protected On... method of the grid, standing in for the user action behind it.
        /// </summary>
        public void Raise(string method, EventArgs e)
        {
            Dialogs.Invoke(Grid, method, e);
        }

        public void Dispose()
        {
            Form.Dispose();
        }
    }
}
