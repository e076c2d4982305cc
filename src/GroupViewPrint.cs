/*
 * Prints the data rows and visible columns of a DataGridView as a paged table, split both across
 * and down when it does not fit one sheet. OnBeginPrint lays out the whole job once into Pages, a
 * map from page number to a PageDetails slice of columns and rows. OnPrintPage then draws one page
 * per call and uses StartPage to know where the next call resumes. Pages are numbered band by
 * band: every column slice for the first block of rows, then every slice for the next block.
 * PrintProperties holds the fonts, colors, borders and alignments the drawing reads, and
 * PrintHeaderEvent lets a handler draw a custom header area above the table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;


namespace System.Windows.Forms
{
    public class GroupViewPrint
    {
        /// <summary>
        /// Passed to PrintHeaderEvent handlers: HeaderGraphics is the page's drawing surface and
        /// Bounds is the area set aside for the custom header, placed by OnPrintPage at (50, 50)
        /// with CustomHeaderHeight as its height.
        /// </summary>
        public class PrintHeaderEventArgs : EventArgs
        {
            public Rectangle Bounds { get; } = new Rectangle();
            public bool RepeatHeader { get; set; } = true;
            public Graphics HeaderGraphics { get; } = null;
            public PrintHeaderEventArgs(Graphics _header_graphics, Rectangle _bounds)
            {
                this.HeaderGraphics = _header_graphics;
                this.Bounds = _bounds;
            }
        }

        public class ListDocument : PrintDocument
        {
            public delegate void CustomPrintHeaderChange(object sender, PrintHeaderEventArgs e);
            //referencja do eventu
            public event CustomPrintHeaderChange PrintHeaderEvent;
            /// <summary>
            /// Raised from OnPrintPage for page 0 of each print job, and for every page when
            /// RepeatHeader is true.
            /// </summary>
            protected virtual void OnPrintHeaderEvent(PrintHeaderEventArgs e)
            {
                PrintHeaderEvent?.Invoke(this, e);
            }
            /// <summary>
            /// Styling read by OnPrintPage on every page, so changes must be made before printing
            /// starts.
            /// </summary>
            public PrintProperties Properties { get; set; } = new PrintProperties();

            /// <summary>
            /// Copied into DefaultPageSettings.Landscape by OnBeginPrint, so the page bounds used
            /// for the layout follow it.
            /// </summary>
            public bool Querformat { get; set; } = true;
            public bool DecimalToCurrency { get; set; } = true;
            public bool DatetimeToDate { get; set; } = true;
            /// <summary>
            /// When false, the custom header is drawn only on page 0, and row bands after the first
            /// get its height back as room for rows.
            /// </summary>
            public bool RepeatHeader { get; set; } = true;
            public DataGridViewRow[] Rows { get; set; } = null;
            public DataGridViewColumn[] Columns { get; set; } = null;
            public String GroupColumn { get; set; } = String.Empty;
            /// <summary>
            /// Full height of the column header band; only half of it is used for the printed
            /// header row, both in the layout and in the drawing.
            /// </summary>
            public int ColumnHeadersHeight { get; set; } = 30;
            public int[] ColumnsWidthSize { get; set; } = new int[0];
            /// <summary>
            /// Used only for the page number; cell and header text use the fonts in Properties.
            /// </summary>
            public Font Font { get; set; } = SystemInformation.MenuFont;
            /// <summary>
            /// One width per visible column, indexed like Columns; the layout and the drawing both
            /// read widths from here, not from the grid.
            /// </summary>
            public int[] CustomColumnsWidth { get; set; } = new int[0];
            bool ForceAutoSizeColumnWidth { get; set; } = false;
            /// <summary>
            /// Filled by OnBeginPrint: the key is the zero-based page number, the value the column
            /// slice and row range printed on that page.
            /// </summary>
            Dictionary<int, PageDetails> Pages { get; set; } = new Dictionary<int, PageDetails>();
            /// <summary>
            /// Number of column slices, that is, how many pages side by side are needed to show
            /// every column of one row band.
            /// </summary>
            int LastPageColumn { get; set; } = 0;
            /// <summary>
            /// Number of row bands, computed as Pages.Count divided by LastPageColumn.
            /// </summary>
            int LastPageRow { get; set; } = 0;
            /// <summary>
            /// Index of the next page OnPrintPage draws; it carries state between the calls of one
            /// print job and returns to 0 after the last page.
            /// </summary>
            int StartPage { get; set; } = 0;
            /// <summary>
            /// Height of the area given to PrintHeaderEvent handlers; it is taken from the room
            /// left for rows.
            /// </summary>
            int CustomHeaderHeight { get; set; } = 0;
            public ListDocument(DataGridViewRowCollection _rows,
                                DataGridViewColumnCollection _columns,
                                int[] _custom_columns_width,
                                String _group_column,
                                int _column_headers_height,
                                int _custom_header_height,
                                Font _font,
                                bool _decimal_to_currency,
                                bool _datetime_to_date,
                                bool repeat_header)
            {
                // Only visible columns are printed; every column index used later, in Columns,
                // CustomColumnsWidth and the page slices, counts within this filtered array.
                this.Columns = _columns.Cast<DataGridViewColumn>().Where(column => column.Visible).ToArray();
                // When no widths are given, they come from the grid's columns. Any width under 10
                // becomes 35. The array has one entry for each visible column.
                if (_custom_columns_width == null || _custom_columns_width.Length == 0)
                {
                    ForceAutoSizeColumnWidth = true;
                    _custom_columns_width = new int[Columns.Length];
                    for (int j = 0; j < _custom_columns_width.Length; j++)
                    {
                        _custom_columns_width[j] = Columns[j].Width < 10 ? 35 : Columns[j].Width;
                    }
                }
                this.GroupColumn = _group_column;
                // The grid's placeholder row for new entries is left out.
                this.Rows = _rows.Cast<DataGridViewRow>().Where(row => !row.IsNewRow).ToArray();
                this.CustomColumnsWidth = _custom_columns_width;
                this.CustomHeaderHeight = _custom_header_height;
                this.ColumnHeadersHeight = _column_headers_height;
                this.Font = _font;
                this.Pages = new Dictionary<int, PageDetails>();
                // Landscape until printing starts; OnBeginPrint then follows Querformat.
                this.DefaultPageSettings.Landscape = true;
                this.DecimalToCurrency = _decimal_to_currency;
                this.DatetimeToDate = _datetime_to_date;
                this.RepeatHeader = repeat_header;
            }
            /// <summary>
            /// Lays out the whole document before any page is drawn: columns are packed greedily
            /// into horizontal slices, then rows into vertical bands, and every band gets one page
            /// per slice. The table starts at y = 70 + CustomHeaderHeight in OnPrintPage and
            /// page_height is Height - 110 - CustomHeaderHeight, so the rows end at Height - 40 at
            /// most, above the page number at Height - 20.
            /// </summary>
            protected override void OnBeginPrint(PrintEventArgs e)
            {
                base.OnBeginPrint(e);
                // Orientation is set before Bounds is read below, so the page size matches it.
                this.DefaultPageSettings.Landscape = Querformat;
                bool new_page = false;
                // Rebuilt on each print job, so a changed page size or orientation gives a fresh
                // layout.
                Pages = new Dictionary<int, PageDetails>();
                int page_width = DefaultPageSettings.Bounds.Width - 40;
                int page_height = DefaultPageSettings.Bounds.Height - 40 - 70 - CustomHeaderHeight;

                int current_page = 0;
                // Page 0 is the first column slice; its count stays 0 until a break or the last
                // column fills it in.
                Pages.Add(current_page, new PageDetails());

                int page_wide_columns_count = 0;
                int page_wide_columns_sum_width = 0;
                int page_height_rows_count = 0;
                // Half of ColumnHeadersHeight goes to the header row printed at the top of every
                // page.
                int page_height_rows_sum_height = ColumnHeadersHeight / 2;

                // A column joins the current slice while the running width stays strictly below
                // page_width. Example with page_width 500 and widths 200, 200, 200: columns 0 and
                // 1 sum to 400, column 2 would make 600, so page 0 gets two columns and page 1
                // starts at column 2.
                for (int k = 0; k < CustomColumnsWidth.Length; k++)
                {
                    if (page_wide_columns_sum_width + CustomColumnsWidth[k] < page_width)
                    {
                        page_wide_columns_sum_width += CustomColumnsWidth[k];
                        page_wide_columns_count++;
                    }
                    else
                    {
                        // The current slice is closed with its column count; RowsCount stays 0
                        // here and is filled in by the row pass.
                        Pages[current_page] = new PageDetails()
                        {
                            ColumnsCount = page_wide_columns_count,
                            RowsCount = 0,
                            ColumnsStart = Pages[current_page].ColumnsStart,
                        };
                        // The column that did not fit opens the next slice on its own, with a
                        // count of 1.
                        page_wide_columns_sum_width = CustomColumnsWidth[k];
                        page_wide_columns_count = 1;
                        current_page++;
                        Pages.Add(current_page, new PageDetails()
                        {
                            ColumnsStart = k
                        });
                    }
                    // After the last column, the open slice, still stored with count 0, gets its
                    // final column count.
                    if (k == CustomColumnsWidth.Length - 1)
                    {
                        if (Pages[current_page].ColumnsCount == 0)
                        {
                            Pages[current_page] = new PageDetails()
                            {
                                ColumnsCount = page_wide_columns_count,
                                RowsCount = 0,
                                ColumnsStart = Pages[current_page].ColumnsStart,
                            };
                        }
                    }
                }
                // Keys run from 0 without gaps, so this is the number of column slices.
                LastPageColumn = Pages.Keys.Max() + 1;
                current_page = 0;
                // Rows are packed the same way into bands of page_height; a break closes every
                // page of the current band and adds a new band with the same column slices, keyed
                // current_page to current_page + LastPageColumn - 1. Example with
                // ColumnHeadersHeight 30, page_height 700 and rows of 22: 15 + 31 × 22 = 697 fits,
                // the 32nd row would reach 719, so rows 0 to 30 form band 0 and row 31 starts band
                // 1.
                for (int m = 0; m < Rows.Length; m++)
                {
                    if (page_height_rows_sum_height + Rows[m].Height < page_height)
                    {
                        page_height_rows_sum_height += Rows[m].Height;
                        page_height_rows_count++;
                    }
                    else
                    {
                        Pages[current_page] = new PageDetails()
                        {
                            ColumnsCount = Pages[current_page].ColumnsCount,
                            RowsCount = page_height_rows_count,
                            ColumnsStart = Pages[current_page].ColumnsStart,
                            RowsStart = Pages[current_page].RowsStart,
                        };
                        // Every slice of a band shares the same row range, so each gets the same
                        // row count.
                        for (int j = 0; j < LastPageColumn; j++)
                        {
                            Pages[current_page + j] = new PageDetails()
                            {
                                ColumnsCount = Pages[current_page + j].ColumnsCount,
                                RowsCount = page_height_rows_count,
                                ColumnsStart = Pages[current_page + j].ColumnsStart,
                                RowsStart = Pages[current_page + j].RowsStart,
                            };
                        }
                        current_page = current_page + LastPageColumn;
                        for (int j = 0; j < LastPageColumn; j++)
                        {
                            // The new band copies its column layout from band 0, whose keys are 0
                            // to LastPageColumn - 1.
                            Pages.Add(current_page + j, new PageDetails()
                            {
                                ColumnsCount = Pages[j].ColumnsCount,
                                RowsCount = 0,
                                ColumnsStart = Pages[j].ColumnsStart,
                                RowsStart = m,
                            });
                        }
                        // The new band begins with its header row plus the row that caused the
                        // break.
                        page_height_rows_sum_height = (ColumnHeadersHeight / 2) + Rows[m].Height;
                        page_height_rows_count = 1;
                    }
                    // The last band is never closed by a break, so after the final row its pages
                    // that still hold 0 get the open count. With no rows at all, every page keeps
                    // a RowsCount of 0.
                    if (m == Rows.Length - 1)
                    {
                        for (int j = 0; j < LastPageColumn; j++)
                        {
                            if (Pages[current_page + j].RowsCount == 0)
                            {
                                Pages[current_page + j] = new PageDetails()
                                {
                                    ColumnsCount = Pages[current_page + j].ColumnsCount,
                                    RowsCount = page_height_rows_count,
                                    ColumnsStart = Pages[current_page + j].ColumnsStart,
                                    RowsStart = Pages[current_page + j].RowsStart
                                };
                            }
                        }
                    }
                    // Without repeated headers only the first band loses room to the custom
                    // header: once the second band begins, page_height grows by
                    // CustomHeaderHeight, and new_page keeps this to a single change.
                    if (!RepeatHeader && current_page > 0 && !new_page)
                    {
                        page_height = DefaultPageSettings.Bounds.Height - 40 - 70;
                    }
                    if (current_page > 0)
                    {
                        new_page = true;
                    }
                }
                LastPageRow = Pages.Count / LastPageColumn;
            }
            /// <summary>
            /// Draws page StartPage: the custom header when due, the column header row, the page's
            /// rows within its column slice, and the page number. The printing system calls it
            /// again while HasMorePages is true, and each call draws one page.
            /// </summary>
            protected override void OnPrintPage(PrintPageEventArgs e)
            {
                base.OnPrintPage(e);
                Rectangle headRect;
                // StartPage is 0 for the first page, so the custom header always appears there.
                if (this.RepeatHeader || StartPage == 0)
                {
                    // Tables start at headRect.Bottom = 70 + CustomHeaderHeight, 20 units below
                    // the handler's area, which runs from y = 50 to 50 + CustomHeaderHeight.
                    headRect = new Rectangle(20, 20, (int)this.DefaultPageSettings.PrintableArea.Width, CustomHeaderHeight + 50);
                    PrintHeaderEventArgs args = new PrintHeaderEventArgs(e.Graphics, new Rectangle(new Point(50, 50), new Size(e.PageBounds.Width - 100, CustomHeaderHeight)));
                    this.OnPrintHeaderEvent(args);
                }
                else
                {
                    // Without the custom header, the table starts at y = 70.
                    headRect = new Rectangle(20, 20, (int)this.DefaultPageSettings.PrintableArea.Width, 50);
                }
                // Texts in a layout rectangle are drawn with NoClip: Mono's libgdiplus prints no
                // text at all that is clipped to its rectangle.
                int offSetXColumn = 50;
                int offSetYColumn = headRect.Bottom;
                // Though written as a loop, each call draws one page and breaks; only the last
                // page lets the loop end on its own.
                for (int k = StartPage; k < Pages.Count; k++)
                {
                    Rectangle cellRect = new Rectangle(offSetXColumn, offSetYColumn, 0, ColumnHeadersHeight / 2);
                    offSetXColumn += cellRect.Width;
                    offSetYColumn = headRect.Bottom;
                    // Header cells for this page's column slice, drawn left to right from x = 50
                    // at half of ColumnHeadersHeight, matching the layout.
                    for (int j = Pages[k].ColumnsStart; j < Pages[k].ColumnsStart + Pages[k].ColumnsCount; j++)
                    {
                        cellRect = new Rectangle(offSetXColumn, offSetYColumn, CustomColumnsWidth[j], ColumnHeadersHeight / 2);
                        e.Graphics.FillRectangle(new SolidBrush(Properties.ColumnBackColor), cellRect);
                        // Both flags give a full box, one flag draws only its own lines and
                        // neither draws no border; row cells below follow the same scheme.
                        if (Properties.DrawColumnVerticalBorder && Properties.DrawColumnHorizontalBorder)
                        {
                            e.Graphics.DrawRectangle(Pens.Black, cellRect);
                        }
                        else if (Properties.DrawColumnHorizontalBorder)
                        {
                            e.Graphics.DrawLine(Pens.Black, new Point(cellRect.Left, cellRect.Bottom), new Point(cellRect.Right, cellRect.Bottom));
                        }
                        else if (Properties.DrawColumnVerticalBorder)
                        {
                            e.Graphics.DrawLine(Pens.Black, new Point(cellRect.Left, cellRect.Top), new Point(cellRect.Left, cellRect.Bottom));
                            e.Graphics.DrawLine(Pens.Black, new Point(cellRect.Right, cellRect.Top), new Point(cellRect.Right, cellRect.Bottom));
                        }
                        e.Graphics.DrawString(Columns[j].HeaderText, Properties.ColumnFont, new SolidBrush(Properties.ColumnForeColor), cellRect, new StringFormat() { Alignment = Properties.ColumnTextAlign, LineAlignment = Properties.ColumnVerticalTextAlign, FormatFlags = StringFormatFlags.NoClip });
                        offSetXColumn += CustomColumnsWidth[j];
                    }
                    // Rows begin right under the header row.
                    offSetYColumn = headRect.Bottom + ColumnHeadersHeight / 2;
                    for (int m = Pages[k].RowsStart; m < Pages[k].RowsStart + Pages[k].RowsCount; m++)
                    {
                        offSetXColumn = 50;
                        // Group detection needs a next row, which may stand on the next page; the
                        // last row of the document is never checked.
                        if (m + 1 < Rows.Length)
                        {
                            // A row that is empty apart from the group column is a group heading,
                            // but only when the next row holds data. The group value is then
                            // written across the full table width. GroupColumn is the column's
                            // header text, and a cell left empty may hold null or DBNull.
                            if (Rows[m].Cells.Cast<DataGridViewCell>().Where(cell => cell.OwningColumn.HeaderText != GroupColumn).All(cell => (cell.Value ?? DBNull.Value) == DBNull.Value) &
                                !Rows[m + 1].Cells.Cast<DataGridViewCell>().Where(cell => cell.OwningColumn.HeaderText != GroupColumn).All(cell => (cell.Value ?? DBNull.Value) == DBNull.Value))
                            {
                                // The heading spans the sum of all column widths, not only this
                                // page's slice, and takes the row's own height.
                                cellRect = new Rectangle(offSetXColumn, offSetYColumn, CustomColumnsWidth.Sum(), Rows[m].Height);
                                // The row must hold a cell whose column header equals GroupColumn,
                                // and that cell must hold a value, since Value is turned into text
                                // directly.
                                e.Graphics.DrawString(Rows[m].Cells.Cast<DataGridViewCell>().First(cell => cell.OwningColumn.HeaderText == GroupColumn).Value.ToString(), Properties.GroupRowFont, new SolidBrush(Properties.GroupRowForecolor), cellRect, new StringFormat() { Alignment = Properties.GroupRowTextAlign, LineAlignment = Properties.GroupRowVerticalTextAlign, FormatFlags = StringFormatFlags.NoClip });
                            }
                            else if (Rows[m].Cells.Cast<DataGridViewCell>().Where(cell => cell.OwningColumn.HeaderText != GroupColumn).All(cell => (cell.Value ?? DBNull.Value) == DBNull.Value) &
                                Rows[m + 1].Cells.Cast<DataGridViewCell>().Where(cell => cell.OwningColumn.HeaderText != GroupColumn).All(cell => (cell.Value ?? DBNull.Value) == DBNull.Value))
                            {
                                // An empty row followed by another empty row takes no space:
                                // moving y up by its height cancels the advance at the end of this
                                // row's loop.
                                offSetYColumn -= Rows[m].Height;
                            }
                        }
                        for (int j = Pages[k].ColumnsStart; j < Pages[k].ColumnsStart + Pages[k].ColumnsCount; j++)
                        {
                            cellRect = new Rectangle(offSetXColumn, offSetYColumn, CustomColumnsWidth[j], Rows[m].Height);
                            // Cells are drawn only for rows with data outside the group column, so
                            // heading rows and empty rows print no cell boxes.
                            if (Rows[m].Cells.Cast<DataGridViewCell>().Where(cell => cell.OwningColumn.HeaderText != GroupColumn).Any(cell => (cell.Value ?? DBNull.Value) != DBNull.Value))
                            {
                                // m counts across the whole document, so the shading of odd rows
                                // carries on unbroken from page to page.
                                if (m % 2 != 0)
                                {
                                    e.Graphics.FillRectangle(new SolidBrush(Properties.SecondRowBackColor), cellRect);
                                }
                                if (Properties.DrawRowHorizontalBorder && Properties.DrawRowVerticalBorder)
                                {
                                    e.Graphics.DrawRectangle(Pens.Black, cellRect);
                                }
                                else if (Properties.DrawRowVerticalBorder)
                                {
                                    e.Graphics.DrawLine(Pens.Black, new Point(cellRect.Left, cellRect.Top), new Point(cellRect.Left, cellRect.Bottom));
                                    e.Graphics.DrawLine(Pens.Black, new Point(cellRect.Right, cellRect.Top), new Point(cellRect.Right, cellRect.Bottom));
                                }
                                else if (Properties.DrawRowHorizontalBorder)
                                {
                                    e.Graphics.DrawLine(Pens.Black, new Point(cellRect.Left, cellRect.Top), new Point(cellRect.Right, cellRect.Top));
                                    e.Graphics.DrawLine(Pens.Black, new Point(cellRect.Left, cellRect.Bottom), new Point(cellRect.Right, cellRect.Bottom));
                                }
                                String value = String.Empty;
                                // The row's cells for visible columns only; j indexes this array
                                // in step with Columns and CustomColumnsWidth.
                                DataGridViewCell[] cells = Rows[m].Cells.Cast<DataGridViewCell>().Where(cell => Columns.Contains(cell.OwningColumn)).ToArray();
                                // Dates are cut to day precision and decimals use the current
                                // culture's currency format. This happens only when the column's
                                // ValueType matches (Mono's cells answer Object) and the text
                                // parses again.
                                if (DatetimeToDate && cells[j].OwningColumn.ValueType == typeof(DateTime) && DateTime.TryParse(Convert.ToString(cells[j].Value), out DateTime date_value))
                                {
                                    value = date_value.ToString("dd.MM.yyyy");
                                }
                                else if (DecimalToCurrency && cells[j].OwningColumn.ValueType == typeof(Decimal) && Decimal.TryParse(Convert.ToString(cells[j].Value), out Decimal decimal_value))
                                {
                                    value = decimal_value.ToString("c");
                                }
                                else
                                {
                                    value = Convert.ToString(cells[j].Value);
                                }
                                // AlignRight is checked first, so a header listed in both arrays
                                // is right-aligned; headers in neither are left-aligned, and every
                                // cell is centred vertically.
                                if (Properties.AlignRight.Contains(Columns[j].HeaderText))
                                {
                                    e.Graphics.DrawString(value, Properties.RowFont, new SolidBrush(Properties.RowForeColor), cellRect, new StringFormat() { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoClip });
                                }
                                else if (Properties.AlignCenter.Contains(Columns[j].HeaderText))
                                {
                                    e.Graphics.DrawString(value, Properties.RowFont, new SolidBrush(Properties.RowForeColor), cellRect, new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoClip });
                                }
                                else
                                {
                                    e.Graphics.DrawString(value, Properties.RowFont, new SolidBrush(Properties.RowForeColor), cellRect, new StringFormat() { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoClip });
                                }
                                offSetXColumn += CustomColumnsWidth[j];
                            }
                        }
                        // Every row moves y down by its height, group headings included; only the
                        // collapsed empty rows cancel it.
                        offSetYColumn += Rows[m].Height;
                    }
                    // The page number k + 1 is drawn 20 units above the bottom edge, its right end
                    // 10 units from the right edge, measured with the document's Font.
                    e.Graphics.DrawString("Seite " + (k + 1).ToString(), Font, Brushes.Black,
                        DefaultPageSettings.Bounds.Width - 10 - TextRenderer.MeasureText("Seite " + (k + 1).ToString(), Font).Width,
                        DefaultPageSettings.Bounds.Height - 20);
                    // More pages remain, so the next index is stored and another call is
                    // requested; after the last page StartPage returns to 0, so a later print job
                    // starts at page 0.
                    if (k != Pages.Count - 1)
                    {
                        StartPage = k + 1;
                        e.HasMorePages = true;
                        break;
                    }
                    else
                    {
                        StartPage = 0;
                    }
                }
            }
        }

        /// <summary>
        /// ExpandableObjectConverter lets designers show these settings as an expandable nested
        /// property, and the DefaultValue attributes tell them which values count as defaults.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class PrintProperties
        {
            [DefaultValue(typeof(Font), "Microsoft Sans Serif")]
            public Font ColumnFont { get; set; } = new Font("Microsoft Sans Serif", 6.75f, FontStyle.Bold);
            [DefaultValue(typeof(Font), "Microsoft Sans Serif")]
            public Font RowFont { get; set; } = new Font("Microsoft Sans Serif", 6.75f);
            [DefaultValue(typeof(Font), "Microsoft Sans Serif")]
            public Font GroupRowFont { get; set; } = new Font("Microsoft Sans Serif", 10.25f, FontStyle.Bold | FontStyle.Underline);
            [DefaultValue(typeof(Color), "Black")]
            public Color RowForeColor { get; set; } = Color.Black;
            [DefaultValue(typeof(Color), "Black")]
            public Color GroupRowForecolor { get; set; } = Color.Black;
            [DefaultValue(typeof(Color), "White")]
            public Color RowBackColor { get; set; } = Color.White;
            [DefaultValue(typeof(Color), "White")]
            public Color SecondRowBackColor { get; set; } = Color.White;
            [DefaultValue(typeof(Color), "White")]
            public Color GroupRowBackColor { get; set; } = Color.White;
            [DefaultValue(typeof(Color), "ControlLight")]
            public Color ColumnBackColor { get; set; } = SystemColors.ControlLight;
            [DefaultValue(typeof(Color), "Black")]
            public Color ColumnForeColor { get; set; } = Color.Black;
            [DefaultValue(typeof(StringAlignment), "Center")]
            public StringAlignment GroupRowTextAlign { get; set; } = StringAlignment.Center;
            [DefaultValue(typeof(StringAlignment), "Center")]
            public StringAlignment GroupRowVerticalTextAlign { get; set; } = StringAlignment.Center;
            [DefaultValue(typeof(StringAlignment), "Center")]
            public StringAlignment ColumnTextAlign { get; set; } = StringAlignment.Center;
            [DefaultValue(typeof(StringAlignment), "Center")]
            public StringAlignment ColumnVerticalTextAlign { get; set; } = StringAlignment.Center;
            [DefaultValue(true)]
            public bool DrawColumnVerticalBorder { get; set; } = true;
            [DefaultValue(true)]
            public bool DrawColumnHorizontalBorder { get; set; } = true;
            [DefaultValue(true)]
            public bool DrawRowVerticalBorder { get; set; } = true;
            [DefaultValue(true)]
            public bool DrawRowHorizontalBorder { get; set; } = true;
            /// <summary>
            /// Column header texts whose cells are right-aligned, or centred for AlignCenter,
            /// matched exactly against the HeaderText of Columns.
            /// </summary>
            public String[] AlignRight { get; set; } = new String[0];
            public String[] AlignCenter { get; set; } = new String[0];
            public PrintProperties()
            {
            }
            /// <summary>
            /// Sets every style except ColumnFont, which keeps its default.
            /// </summary>
            public PrintProperties(Font row_font, Font group_font,
                Color row_color, Color group_color,
                Color row_backcolor, Color row_second_backcolor, Color group_backcolor,
                Color column_backcolor, Color column_color,
                StringAlignment group_text_align, StringAlignment group_vertical_align,
                StringAlignment column_text_align, StringAlignment column_vertical_align,
                bool draw_column_vertical_border, bool draw_column_horizontal_border,
                bool draw_row_vertical_border, bool draw_row_horizontal_border,
                String[] align_right, String[] align_center)
            {
                this.RowFont = row_font;
                this.GroupRowFont = group_font;
                this.RowForeColor = row_color;
                this.GroupRowForecolor = group_color;
                this.RowBackColor = row_backcolor;
                this.SecondRowBackColor = row_second_backcolor;
                this.GroupRowBackColor = group_backcolor;
                this.ColumnBackColor = column_backcolor;
                this.ColumnForeColor = column_color;
                this.GroupRowTextAlign = group_text_align;
                this.GroupRowVerticalTextAlign = group_vertical_align;
                this.ColumnTextAlign = column_text_align;
                this.ColumnVerticalTextAlign = column_vertical_align;
                this.DrawColumnVerticalBorder = draw_column_vertical_border;
                this.DrawColumnHorizontalBorder = draw_column_horizontal_border;
                this.DrawRowVerticalBorder = draw_row_vertical_border;
                this.DrawRowHorizontalBorder = draw_row_horizontal_border;
                this.AlignRight = align_right;
                this.AlignCenter = align_center;
            }
        }

        /// <summary>
        /// One printed page: columns ColumnsStart to ColumnsStart + ColumnsCount - 1 and rows
        /// RowsStart to RowsStart + RowsCount - 1, as indexes into the Columns and Rows arrays of
        /// ListDocument.
        /// </summary>
        public class PageDetails
        {
            public int ColumnsCount { get; set; } = 0;
            public int ColumnsStart { get; set; } = 0;

            public int RowsCount { get; set; } = 0;
            public int RowsStart { get; set; } = 0;

            public PageDetails()
            {

            }
        }
    }
}
