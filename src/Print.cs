/*
 * Shows a print preview for a PrintDocument passed to the constructor, then prints it on a printer
 * picked from a list. On Load the document is handed to the preview control, whose rendering
 * raises PrintPage once per page; that handler counts pages and sets the spinner range. The
 * spinner picks the first shown page, the buttons and the percentage label change the zoom, and
 * the print button puts back the saved controller, prints and closes the form.
 */
using System;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace System.Windows.Forms
{
    public partial class Print : Form
    {
        #region -- PROPERTIES

        public PrintDocument Document { get; } 

        private int _print_pages = 0;

        /// <summary>
        /// The document's own controller: Mono's preview replaces it and does not put it back.
        /// </summary>
        private PrintController _print_controller;
        

        #endregion 

        public Print(PrintDocument _print_document)
        {

            InitializeComponent();

            Document = _print_document;
            _print_controller = _print_document.PrintController;

            _print_document.PrintPage += new PrintPageEventHandler(_print_document_PrintPage);
            _btn_zoom_in.Click += new EventHandler(_btn_zoom_in_Click);
            _btn_zoom_out.Click += new EventHandler(_btn_zoom_out_Click);

            _ppc_document.Paint += new PaintEventHandler(_ppc_document_Paint);
            _l_size.Click += new EventHandler(_l_size_Click);
            _num_pages.ValueChanged += new EventHandler(_num_pages_ValueChanged);

        }

        #region -- EVENT HANDLER

        private void _print_document_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Runs once per rendered page; after a three-page preview the label reads " von 3" and
            // the spinner allows 1 to 3.
            _print_pages += 1;

            _l_max_pages.Text = " von " + _print_pages.ToString();

            _num_pages.Minimum = 1;
            _num_pages.Value = 1;
            _num_pages.Maximum = _print_pages;
        }

        private void _num_pages_ValueChanged(object sender, EventArgs e)
        {
            // StartPage is zero-based, so spinner value 3 shows the third page, index 2.
            _ppc_document.StartPage = (int)_num_pages.Value - 1;
        }

        

        #endregion

        #region -- EVENT HANDLER

        private async void Print_Load(object sender, EventArgs e)
        {

            // Awaiting yields, so the remaining steps run after Load returns, back on the UI
            // thread.
            await Task.Delay(10);

            _ppc_document.Document = Document;
            _ppc_document.InvalidatePreview();

            _cb_printers.Items.AddRange(Printers());
            _cb_printers.Text = new PrinterSettings().PrinterName;
        }

        private void _l_size_Click(object sender, EventArgs e)
        {
            _ppc_document.Zoom = 1;
        }

        private void _ppc_document_Paint(object sender, PaintEventArgs e)
        {
            _l_size.Text = (_ppc_document.Zoom * 100).ToString() + "%";
        }

        private void _btn_zoom_out_Click(object sender, EventArgs e)
        {
            // Steps of 0.1 from 1.0 stop near 0.2, since floating-point sums of 0.1 are not exact.
            if (_ppc_document.Zoom > 0.2)
            {
                _ppc_document.Zoom -= 0.1;
            }

        }

        private void _btn_zoom_in_Click(object sender, EventArgs e)
        {
            _ppc_document.Zoom = _ppc_document.Zoom + 0.1;
        }

        private string[] Printers()
        {
            return PrinterSettings.InstalledPrinters.OfType<string>().ToArray();
        }

        private void _btn_print_Click(object sender, EventArgs e)
        {
            Document.PrinterSettings.PrinterName = _cb_printers.Text;
            // Must precede Print(), which uses whatever controller is set at call time.
            Document.PrintController = _print_controller;

            Document.Print();

            Close();
        }

        #endregion
    }
}
