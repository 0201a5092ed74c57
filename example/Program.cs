/*
 * Builds a small customer window: a text box filters a fixed customer array by name, a grid shows
 * the matches through a SortableBindingList, and two buttons at the bottom run a grid operation or
 * open the message manager. The constructor styles the grid with GridFormatter, registers a date
 * sort for the CustomerSince column and turns each executed operation into an XMessageBox that
 * lists the affected customers. Reload rebinds the grid; it runs once at start and again each time
 * the FinishedTypingIndicator reports that typing in the filter box has paused for 500 ms.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.framework.common.ui;
using com.mivenia.framework.common.ui.XMessageBox;

namespace Example
{
    public class Customer
    {
        public string Name { get; set; }
        public string City { get; set; }
        public string CustomerSince { get; set; }
        public bool Active { get; set; }

        public override string ToString()
        {
            return Name + " (" + City + ")";
        }
    }

    public class MainForm : Form
    {
        /// <summary>
        /// The CustomerSince texts mix a full day, a year alone, a month with year and a
        /// year-month-day date, the forms DateInformation.TryParse reads, plus one null; Schulz and
        /// Wagner have an empty and a null City.
        /// </summary>
        private static readonly Customer[] Customers =
        {
            new Customer { Name = "Huber", City = "Wien", CustomerSince = "12.03.2004", Active = true },
            new Customer { Name = "Meier", City = "Bern", CustomerSince = "1998" },
            new Customer { Name = "Schulz", City = "", CustomerSince = null, Active = true },
            new Customer { Name = "Keller", City = "Basel", CustomerSince = "05.2011" },
            new Customer { Name = "Wagner", City = null, CustomerSince = "2019-07-01", Active = true }
        };

        private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill };
        private readonly TextBox _filter = new TextBox { Dock = DockStyle.Top };
        private readonly FinishedTypingIndicator _typing;

        public MainForm()
        {
            Text = "Customers";
            Width = 600;
            Height = 350;
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Name", HeaderText = "Name" });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "City", HeaderText = "City" });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "CustomerSince", HeaderText = "Customer since" });
            _grid.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "Active", HeaderText = "Active" });
            GridFormatter.ApplyDefaultGridStyle(_grid);
            // Without this the column would sort by its text, where "05.2011" comes before
            // "12.03.2004".
            GridFormatter.RegisterSortMethod(typeof(SortableBindingList<Customer>), "CustomerSince", GridFormatter.CustomSortMethod.SortDates);
            GridFormatter.BusinessObjectOperationExcuted += (objects, operation, sender) =>
                XMessageBox.Show(this, string.Join(Environment.NewLine, objects.Select(o => o.ToString())), operation,
                                 MessageBoxButtons.OK, MessageBoxIcon.Information, true, null);

            var show = new FramelessImageButton { Text = "Show selected", Dock = DockStyle.Bottom };
            show.Click += (s, e) => GridFormatter.ExecuteOperation(_grid, "Selected customers");
            var manage = new Button { Text = "Manage messages", Dock = DockStyle.Bottom };
            manage.Click += (s, e) => new XMessageBoxManager().ShowDialog(this);
            Controls.AddRange(new Control[] { _grid, _filter, show, manage });

            _typing = new FinishedTypingIndicator(_filter, 500) { Active = true };
            _typing.FinishedTyping += (s, e) => Reload();
            Reload();
        }

        private void Reload()
        {
            Suspender.Suspend(this);
            try
            {
                // An empty filter matches every customer, since IndexOf of an empty string returns
                // 0.
                _grid.DataSource = SortableBindingList<Customer>.GetList(
                    Customers.Where(c => c.Name.IndexOf(_filter.Text, StringComparison.OrdinalIgnoreCase) >= 0));
            }
            finally
            {
                // Kept in finally so the suspension ends even when building or binding the list
                // throws.
                Suspender.EndSuspension();
            }
        }

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
