namespace System.Windows.Forms
{
    partial class Print
    {

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this._btn_zoom_out = new Button();
            ColumnHeader8 = new ColumnHeader();
            Label1 = new Label();
            ColumnHeader1 = new ColumnHeader();
            ColumnHeader4 = new ColumnHeader();
            Label3 = new Label();
            _l_size = new LinkLabel();
            Label2 = new Label();
            ColumnHeader5 = new ColumnHeader();
            ColumnHeader6 = new ColumnHeader();
            ColumnHeader7 = new ColumnHeader();
            this._btn_zoom_in = new Button();
            ColumnHeader9 = new ColumnHeader();
            _ppc_document = new PrintPreviewControl();
            ColumnHeader3 = new ColumnHeader();
            _num_pages = new NumericUpDown();
            _l_max_pages = new Label();
            _cb_printers = new ComboBox();
            TableLayoutPanel1 = new TableLayoutPanel();
            _btn_print = new Button();
            ColumnHeader2 = new ColumnHeader();
            ColumnHeader10 = new ColumnHeader();
            ((System.ComponentModel.ISupportInitialize)(this._num_pages)).BeginInit();
            this.TableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btn_zoom_out
            // 
            this._btn_zoom_out.Dock = System.Windows.Forms.DockStyle.Fill;
            this._btn_zoom_out.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this._btn_zoom_out.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btn_zoom_out.Location = new System.Drawing.Point(0, 19);
            this._btn_zoom_out.Margin = new System.Windows.Forms.Padding(0);
            this._btn_zoom_out.Name = "_btn_zoom_out";
            this._btn_zoom_out.Size = new System.Drawing.Size(30, 26);
            this._btn_zoom_out.TabIndex = 19;
            this._btn_zoom_out.Text = "-";
            this._btn_zoom_out.UseVisualStyleBackColor = true;
            // 
            // Label1
            // 
            this.Label1.BackColor = System.Drawing.Color.White;
            this.TableLayoutPanel1.SetColumnSpan(this.Label1, 3);
            this.Label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label1.ForeColor = System.Drawing.Color.DimGray;
            this.Label1.Location = new System.Drawing.Point(132, 0);
            this.Label1.Margin = new System.Windows.Forms.Padding(0);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(131, 19);
            this.Label1.TabIndex = 13;
            this.Label1.Text = "Seite";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ColumnHeader1
            // 
            this.ColumnHeader1.Text = "MUSTER";
            // 
            // Label3
            // 
            this.Label3.BackColor = System.Drawing.Color.White;
            this.TableLayoutPanel1.SetColumnSpan(this.Label3, 3);
            this.Label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label3.ForeColor = System.Drawing.Color.DimGray;
            this.Label3.Location = new System.Drawing.Point(265, 0);
            this.Label3.Margin = new System.Windows.Forms.Padding(0);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(372, 19);
            this.Label3.TabIndex = 9;
            this.Label3.Text = "Druckbereich";
            this.Label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _l_size
            // 
            this._l_size.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(98)))), ((int)(((byte)(162)))), ((int)(((byte)(228)))));
            this._l_size.DisabledLinkColor = System.Drawing.Color.Black;
            this._l_size.Dock = System.Windows.Forms.DockStyle.Fill;
            this._l_size.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._l_size.ForeColor = System.Drawing.Color.Black;
            this._l_size.LinkColor = System.Drawing.Color.Black;
            this._l_size.Location = new System.Drawing.Point(30, 19);
            this._l_size.Margin = new System.Windows.Forms.Padding(0);
            this._l_size.Name = "_l_size";
            this._l_size.Padding = new System.Windows.Forms.Padding(1);
            this._l_size.Size = new System.Drawing.Size(70, 26);
            this._l_size.TabIndex = 4;
            this._l_size.TabStop = true;
            this._l_size.Text = "100%";
            this._l_size.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._l_size.VisitedLinkColor = System.Drawing.Color.Black;
            // 
            // Label2
            // 
            this.Label2.BackColor = System.Drawing.Color.White;
            this.TableLayoutPanel1.SetColumnSpan(this.Label2, 3);
            this.Label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label2.ForeColor = System.Drawing.Color.DimGray;
            this.Label2.Location = new System.Drawing.Point(0, 0);
            this.Label2.Margin = new System.Windows.Forms.Padding(0);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(130, 19);
            this.Label2.TabIndex = 8;
            this.Label2.Text = "Zoom";
            this.Label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _btn_zoom_in
            // 
            this._btn_zoom_in.Dock = System.Windows.Forms.DockStyle.Fill;
            this._btn_zoom_in.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this._btn_zoom_in.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btn_zoom_in.Location = new System.Drawing.Point(100, 19);
            this._btn_zoom_in.Margin = new System.Windows.Forms.Padding(0);
            this._btn_zoom_in.Name = "_btn_zoom_in";
            this._btn_zoom_in.Size = new System.Drawing.Size(30, 26);
            this._btn_zoom_in.TabIndex = 18;
            this._btn_zoom_in.Text = "+";
            this._btn_zoom_in.UseVisualStyleBackColor = true;
            // 
            // _ppc_document
            // 
            this._ppc_document.AutoZoom = false;
            this.TableLayoutPanel1.SetColumnSpan(this._ppc_document, 13);
            this._ppc_document.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ppc_document.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ppc_document.Location = new System.Drawing.Point(0, 45);
            this._ppc_document.Margin = new System.Windows.Forms.Padding(0);
            this._ppc_document.Name = "_ppc_document";
            this._ppc_document.Size = new System.Drawing.Size(884, 616);
            this._ppc_document.TabIndex = 10;
            this._ppc_document.Zoom = 1D;
            // 
            // _num_pages
            // 
            this._num_pages.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._num_pages.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TableLayoutPanel1.SetColumnSpan(this._num_pages, 2);
            this._num_pages.Location = new System.Drawing.Point(132, 24);
            this._num_pages.Margin = new System.Windows.Forms.Padding(0, 5, 3, 0);
            this._num_pages.Name = "_num_pages";
            this._num_pages.Size = new System.Drawing.Size(49, 20);
            this._num_pages.TabIndex = 14;
            this._num_pages.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._num_pages.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            // 
            // _l_max_pages
            // 
            this._l_max_pages.AutoSize = true;
            this._l_max_pages.Dock = System.Windows.Forms.DockStyle.Fill;
            this._l_max_pages.Location = new System.Drawing.Point(184, 19);
            this._l_max_pages.Margin = new System.Windows.Forms.Padding(0);
            this._l_max_pages.Name = "_l_max_pages";
            this._l_max_pages.Size = new System.Drawing.Size(79, 26);
            this._l_max_pages.TabIndex = 15;
            this._l_max_pages.Text = "von 0";
            this._l_max_pages.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cb_printers
            // 
            this._cb_printers.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._cb_printers.BackColor = System.Drawing.Color.White;
            this._cb_printers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cb_printers.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._cb_printers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._cb_printers.FormattingEnabled = true;
            this._cb_printers.Location = new System.Drawing.Point(268, 22);
            this._cb_printers.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this._cb_printers.Name = "_cb_printers";
            this._cb_printers.Size = new System.Drawing.Size(244, 21);
            this._cb_printers.TabIndex = 16;
            // 
            // TableLayoutPanel1
            // 
            this.TableLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.TableLayoutPanel1.ColumnCount = 13;
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 79F));
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TableLayoutPanel1.Controls.Add(this._btn_zoom_in, 2, 1);
            this.TableLayoutPanel1.Controls.Add(this._btn_zoom_out, 0, 1);
            this.TableLayoutPanel1.Controls.Add(this.Label1, 4, 0);
            this.TableLayoutPanel1.Controls.Add(this.Label3, 8, 0);
            this.TableLayoutPanel1.Controls.Add(this._l_size, 1, 1);
            this.TableLayoutPanel1.Controls.Add(this.Label2, 0, 0);
            this.TableLayoutPanel1.Controls.Add(this._ppc_document, 0, 2);
            this.TableLayoutPanel1.Controls.Add(this._num_pages, 4, 1);
            this.TableLayoutPanel1.Controls.Add(this._l_max_pages, 6, 1);
            this.TableLayoutPanel1.Controls.Add(this._cb_printers, 8, 1);
            this.TableLayoutPanel1.Controls.Add(this._btn_print, 10, 1);
            this.TableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableLayoutPanel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.TableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.TableLayoutPanel1.Name = "TableLayoutPanel1";
            this.TableLayoutPanel1.RowCount = 3;
            this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 19F));
            this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.TableLayoutPanel1.Size = new System.Drawing.Size(884, 661);
            this.TableLayoutPanel1.TabIndex = 7;
            // 
            // _btn_print
            // 
            this._btn_print.Dock = System.Windows.Forms.DockStyle.Fill;
            this._btn_print.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this._btn_print.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btn_print.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btn_print.Location = new System.Drawing.Point(518, 20);
            this._btn_print.Margin = new System.Windows.Forms.Padding(1);
            this._btn_print.Name = "_btn_print";
            this._btn_print.Size = new System.Drawing.Size(118, 24);
            this._btn_print.TabIndex = 17;
            this._btn_print.Text = "Drucken";
            this._btn_print.UseVisualStyleBackColor = true;
            this._btn_print.Click += new System.EventHandler(_btn_print_Click);
            // 
            // Print
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 661);
            this.Controls.Add(this.TableLayoutPanel1);
            this.Name = "Print";
            this.Text = "Print";
            this.Load += new System.EventHandler(this.Print_Load);
            ((System.ComponentModel.ISupportInitialize)(this._num_pages)).EndInit();
            this.TableLayoutPanel1.ResumeLayout(false);
            this.TableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private Button _btn_zoom_out;
        internal ColumnHeader ColumnHeader8;
        internal Label Label1;
        internal ColumnHeader ColumnHeader1;
        internal ColumnHeader ColumnHeader4;
        internal Label Label3;
        internal LinkLabel _l_size;
        internal Label Label2;
        internal ColumnHeader ColumnHeader5;
        internal ColumnHeader ColumnHeader6;
        internal ColumnHeader ColumnHeader7;
        private Button _btn_zoom_in;
        internal ColumnHeader ColumnHeader9;
        internal PrintPreviewControl _ppc_document;
        internal ColumnHeader ColumnHeader3;
        internal NumericUpDown _num_pages;
        private Label _l_max_pages;
        private ComboBox _cb_printers;
        internal TableLayoutPanel TableLayoutPanel1;
        private Button _btn_print;
        internal ColumnHeader ColumnHeader2;
        internal ColumnHeader ColumnHeader10;



    }
}
