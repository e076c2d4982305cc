using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ControlsEx.Tests
{
    /// <summary>
    /// Needs an installed printer (the CUPS-PDF printer `PDF`): Mono's preview refuses to run
    /// without one.
    /// </summary>
    public class PrintTests : GermanCulture
    {
        /// <summary>
        /// Groups of four and five rows, four columns 400 wide, rows 80 high: with their headings,
        /// eleven rows, two pages across and two down in landscape (A4 or Letter), and the second
        /// heading is the last row of the first page.
        /// </summary>
        static DataGridView Grid(Form form)
        {
            var table = new DataTable();
            table.Columns.Add("Gruppe", typeof(string));
            table.Columns.Add("Artikel", typeof(string));
            table.Columns.Add("Preis", typeof(decimal));
            table.Columns.Add("Datum", typeof(DateTime));
            foreach (var group in new[] { "Obst", "Gemüse" })
                for (int i = 0; i < group.Length; i++) table.Rows.Add(group, group + i, 1.5m + i, new DateTime(2024, 3, 1 + i));
            var grid = new DataGridView { AllowUserToAddRows = false };
            form.Controls.Add(grid);
            grid.DataSource = new SourceDataTable(table, "Gruppe");
            foreach (DataGridViewColumn column in grid.Columns) column.Width = 400;
            foreach (DataGridViewRow row in grid.Rows) row.Height = 80;
            return grid;
        }

        static GroupViewPrint.ListDocument Document(DataGridView grid, bool repeatheader = true) =>
            new GroupViewPrint.ListDocument(grid.Rows, grid.Columns, null, "Gruppe", 30, 0, grid.Font, true, true, repeatheader);

        static PreviewPageInfo[] Preview(PrintDocument document)
        {
            var preview = new PreviewPrintController();
            document.PrintController = preview;
            document.Print();
            return preview.GetPreviewPageInfo();
        }

        static bool Ink(Image page, Rectangle area)
        {
            var bitmap = (Bitmap)page;
            for (int x = area.Left; x < area.Right; x += 2)
                for (int y = area.Top; y < area.Bottom; y += 2)
                    if (bitmap.GetPixel(x, y).GetBrightness() < 0.5) return true;
            return false;
        }

        [Fact]
        public void TheGridPrintsInPagesAcrossAndDownWithItsHeader()
        {
            using (var form = Ui.Show())
            {
                var grid = Grid(form);
                var document = Document(grid);
                document.Properties.GroupRowTextAlign = StringAlignment.Near;
                int headers = 0;
                document.PrintHeaderEvent += (s, e) => headers++;
                var landscape = new List<bool>();
                document.PrintPage += (s, e) => landscape.Add(e.PageSettings.Landscape);

                var pages = Preview(document);

                Assert.Equal(4, pages.Length);
                Assert.Equal(4, headers);
                Assert.All(landscape, Assert.True);
                // The captions of both groups, the second on the last row of page 1.
                Assert.True(Ink(pages[0].Image, new Rectangle(50, 90, 200, 70)));
                Assert.True(Ink(pages[0].Image, new Rectangle(50, 490, 200, 70)));

                var first = Document(grid, false);
                headers = 0;
                first.PrintHeaderEvent += (s, e) => headers++;
                Assert.Equal(4, Preview(first).Length);
                Assert.Equal(1, headers);
            }
        }

        [Fact]
        public void EveryVisibleColumnPrintsAndQuerformatFalseGivesPortrait()
        {
            using (var form = Ui.Show())
            {
                var grid = Grid(form);
                grid.Columns[1].Visible = false;
                grid.Columns[2].Width = 300;
                Assert.Equal(new[] { 400, 300, 400 }, Document(grid).CustomColumnsWidth);

                grid.Columns[1].Visible = true;
                var document = Document(grid);
                document.Querformat = false;
                var landscape = new List<bool>();
                document.PrintPage += (s, e) => landscape.Add(e.PageSettings.Landscape);

                Assert.Equal(8, Preview(document).Length);
                Assert.All(landscape, Assert.False);
            }
        }

        [Fact]
        public void AnUnboundGridWithEmptyCellsPrintsItsHeadingByHeaderText()
        {
            using (var form = Ui.Show())
            {
                var grid = new DataGridView { AllowUserToAddRows = false };
                form.Controls.Add(grid);
                grid.Columns.Add("group", "Gruppe");
                grid.Columns.Add("article", "Artikel");
                grid.Columns.Add("price", "Preis");
                grid.Rows.Add("Obst", null, null);
                grid.Rows.Add("Obst", "Apfel", null);
                grid.Rows.Add("Obst", "Birne", "1,50");

                var pages = Preview(Document(grid));

                Assert.Single(pages);
                Assert.True(Ink(pages[0].Image, new Rectangle(50, 86, 300, 20)));
            }
        }

        [Fact]
        public void ALaterOpeningOfTheDialogShowsThePagesToo()
        {
            using (var form = Ui.Show())
            {
                var grid = Grid(form);
                for (int i = 0; i < 2; i++)
                    using (var dialog = new Print(Document(grid)))
                    {
                        dialog.Show();
                        var count = Ui.Field<Label>(dialog, "_l_max_pages");
                        Assert.True(Ui.Pump(() => count.Text == " von 4"), count.Text);
                    }
            }
        }

        /// <summary>
        /// CUPS-PDF writes each job as a PDF under ~/PDF; pdftotext reads it back.
        /// </summary>
        [Fact]
        public void TheDialogPreviewsZoomsAndPrintsOnTheChosenPrinter()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            var before = Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
            using (var form = Ui.Show())
            {
                var dialog = new Print(Document(Grid(form)));
                dialog.Show();

                var count = Ui.Field<Label>(dialog, "_l_max_pages");
                Assert.True(Ui.Pump(() => count.Text == " von 4"), count.Text);
                var printers = Ui.Field<ComboBox>(dialog, "_cb_printers");
                Assert.Contains("PDF", printers.Items.Cast<string>());
                Assert.Equal(new PrinterSettings().PrinterName, printers.Text);

                var preview = dialog._ppc_document;
                double zoom = preview.Zoom;
                Ui.Field<Button>(dialog, "_btn_zoom_in").PerformClick();
                Assert.Equal(zoom + 0.1, preview.Zoom, 3);
                Ui.Field<Button>(dialog, "_btn_zoom_out").PerformClick();
                Assert.Equal(zoom, preview.Zoom, 3);
                Ui.Call(dialog._l_size, "OnClick", EventArgs.Empty);
                Assert.Equal(1, preview.Zoom);
                dialog._num_pages.Value = 3;
                Assert.Equal(2, preview.StartPage);

                Ui.Field<Button>(dialog, "_btn_print").PerformClick();
                Assert.True(dialog.IsDisposed);
            }
            string text = "";
            Assert.True(SpinWait.SpinUntil(() =>
            {
                var pdf = Directory.Exists(folder) ? Directory.GetFiles(folder).Except(before).FirstOrDefault() : null;
                text = pdf == null ? "" : PdfText(pdf);
                return text.Count(c => c == '\f') == 4;
            }, 60000), "no PDF with four pages under " + folder);
            Assert.Contains("Gemüse4", text);
            Assert.Contains("Obst3", text);
            Assert.Contains("01.03.2024", text);
            Assert.DoesNotContain("00:00:00", text);
            Assert.Contains("1,50 €", text);
        }

        static string PdfText(string pdf)
        {
            var process = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { RedirectStandardOutput = true, UseShellExecute = false });
            string text = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return text;
        }
    }
}
