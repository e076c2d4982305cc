/*
 * Builds one demo window that places the library's controls with sample data and reports their
 * events in a status label at the bottom. Main passes an optional folder argument to the form, or
 * the current directory when none is given. The form's constructor creates and wires each control,
 * then adds them all in one call at the end. The status label is shared by several handlers. The
 * "Laden" button reuses the list view's bounds for the loading panel it adds.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Example
{
    /// <summary>
    /// One form that hosts every control of the library with a few items of made-up data.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Windows Forms expects its UI thread to run in a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // The first command-line argument, if any, becomes the root folder of the file tree
            // below.
            Application.Run(new ExampleForm(args.Length > 0 ? args[0] : Directory.GetCurrentDirectory()));
        }
    }

    class ExampleForm : Form
    {
        public ExampleForm(string folder)
        {
            Text = "ControlsEx";
            ClientSize = new Size(1000, 660);
            // At y 630 and 20 pixels high, the label sits in the bottom strip of the
            // 660-pixel-high client area. The handlers below write into it.
            var status = new Label { Location = new Point(10, 630), Size = new Size(980, 20) };

            var animation = new AnimationButton { Text = "Animiert", Location = new Point(10, 10), Size = new Size(150, 44), Radius = 8, AnimationRegion = AnimationRgn.Both, Image = SystemIcons.Information.ToBitmap(), ImageSize = new Size(32, 32), ImagePadding = 4, ImageBackColor = Color.LightSteelBlue, ToolTipText = "Ein animierter Knopf" };
            animation.Click += (s, e) => status.Text = "Geklickt";
            // With no window manager (Xvfb) no form is ever active, and Mono shows a tooltip
            // only in the active form unless ShowAlways is set.
            animation.ToolTip.ShowAlways = true;
            var switchbutton = new SwitchButton { Location = new Point(170, 16), Size = new Size(90, 30) };
            // The event arguments carry the new check state, so the handler does not read it back
            // from the switch.
            switchbutton.CheckStateChanged += (s, e) => status.Text = "Schalter: " + e.CheckState;
            var date = new DateTimePickerEx { Location = new Point(270, 20) };
            var numeric = new NumericEx { Location = new Point(420, 20), Width = 80 };
            // NumericEx raises MouseLeave with MouseEventArgs whose Clicks is the number of clicks
            // counted since the mouse entered.
            numeric.MouseLeave += (s, e) => status.Text = "Klicks im Feld: " + e.Clicks;
            var popup = new Button { Text = "PopUp", Location = new Point(510, 18), Width = 80 };
            // Each click builds a new PopUp around a new label. PointToScreen turns the button's
            // bottom-left corner (0, Height) into screen coordinates, so the pop-up opens just
            // below the button.
            popup.Click += (s, e) => new PopUp(new Label { Text = "Ein Inhalt", Size = new Size(180, 70), TextAlign = ContentAlignment.MiddleCenter }) { Text = "PopUp" }.PopIn(popup.PointToScreen(new Point(0, popup.Height)));

            var list = new ListViewEx { View = View.Details, Location = new Point(10, 70), Size = new Size(480, 200), FullRowSelect = true, DrawHeaderColors = true, ColumnBackColor = Color.SteelBlue, ColumnForeColor = Color.White };
            list.Columns.Add("Name", 160);
            list.Columns.Add("Menge", 80);
            list.Columns.Add("Datum", 100);
            foreach (var row in new[] { new[] { "Birne", "12", "03.02.2024" }, new[] { "Apfel", "7", "15.11.2023" }, new[] { "Kiwi", "120", "01.06.2024" } })
                list.Items.Add(new ListViewItemEx(row[0]) { HeaderColor = row[1].Length > 1 ? Color.OrangeRed : Color.SeaGreen, SubItems = { row[1], row[2] } });
            // Called after the columns exist, this gives the date column (index 2) whatever width
            // the other columns leave over.
            list.AutoFillColumn(2);

            var loading = new Button { Text = "Laden", Location = new Point(600, 18), Width = 80 };
            loading.Click += (s, e) =>
            {
                // The panel takes the list's bounds at click time, so it covers the same area as
                // the list.
                var panel = new LoadingPanel { Bounds = list.Bounds, BackColor = Color.SteelBlue };
                Controls.Add(panel);
                // Three seconds later the continuation sets Loading to false. The panel then
                // removes itself from its parent.
                Task.Delay(3000).ContinueWith(t => panel.Loading = false);
            };

            var tree = new TreeViewFileSystem { RootDirectories = new[] { folder }, Location = new Point(500, 70), Size = new Size(490, 200) };
            // Nodes are cast to TreeNodeEx, and their permission entries are joined into the
            // status text.
            tree.AfterSelect += (s, e) => status.Text = string.Join(", ", ((TreeNodeEx)e.Node).Permissions());
            // RootDirectories must be set before LoadDynamic, which builds the tree from those
            // folders.
            tree.LoadDynamic();

            var table = new DataTable();
            table.Columns.Add("Gruppe", typeof(string));
            table.Columns.Add("Artikel", typeof(string));
            table.Columns.Add("Preis", typeof(decimal));
            table.Columns.Add("Datum", typeof(DateTime));
            table.Rows.Add("Obst", "Apfel", 1.20m, new DateTime(2024, 3, 1));
            table.Rows.Add("Obst", "Birne", 1.50m, new DateTime(2024, 3, 2));
            table.Rows.Add("Gemüse", "Möhre", 0.80m, new DateTime(2024, 3, 3));
            table.Rows.Add("Gemüse", "Lauch", 1.10m, new DateTime(2024, 3, 4));
            // AllowUserToAddRows is false, so the grid shows no blank row for new entries and
            // holds only the four table rows.
            var grid = new DataGridView { DataSource = new SourceDataTable(table, "Gruppe"), Location = new Point(10, 280), Size = new Size(890, 340), AllowUserToAddRows = false };
            var print = new Button { Text = "Drucken", Location = new Point(910, 280), Width = 80 };
            // The printed document is built from the grid's rows and columns as they are at the
            // moment of the click, so sorting or editing before printing carries over.
            print.Click += (s, e) => new Print(new GroupViewPrint.ListDocument(grid.Rows, grid.Columns, null, "Gruppe", 30, 0, grid.Font, true, true, true)).ShowDialog(this);

            // The controls are added in a single call once all are built, with the status label
            // last.
            Controls.AddRange(new Control[] { animation, switchbutton, date, numeric, popup, loading, list, tree, grid, print, status });
        }
    }
}
