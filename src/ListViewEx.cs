/*
 * Extends ListView with owner drawing in Details view: headers get their own colors and font, the
 * focused row gets a line or a fill, and first-column text can carry an image, a colored stripe
 * and padding. Clicking a header sorts through SortByColumn, which keeps the current column in
 * SortingColumn and marks its direction with a two-character arrow prefix in the header text.
 * AutoFillColumn stores a column index that OnSizeChanged reuses, so that column keeps taking the
 * leftover width.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace System.Windows.Forms
{
    public class ListViewEx : ListView
    {
        public ListViewEx()
        {
            InitializeComponent();
            // A new list is never in Details view here; the caller or the designer sets View
            // afterwards, so OnHandleCreated switches owner drawing on once the view is known.
            if(View == View.Details) OwnerDraw = true;
        }

        /// <summary>
        /// Owner drawing is switched on only here and in the constructor, so a View change after
        /// the handle exists does not turn it on or off.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (View == View.Details) OwnerDraw = true;
        }

        #region -- EIGENSCHAFTEN
        /// <summary>
        /// Header currently marked with an arrow; null until the first sort, after which it always
        /// points to the last sorted column.
        /// </summary>
        ColumnHeader SortingColumn = null;

        #region PROPERTIES

        /// <summary>
        /// When true, OnDrawSubItem paints a 3-pixel stripe in the item's HeaderColor, for
        /// ListViewItemEx items only, and shifts first-column text right by 3 pixels.
        /// </summary>
        bool _drawheadercolors = false;
        [System.ComponentModel.Description("Erlaubt es die festgelegte Farbe in der Eigentschaft HeaderColor als farbigen Zeilenkopf zu hinterlegen")]
        [System.ComponentModel.DefaultValue(false)]
        public bool DrawHeaderColors { 
            get
            {
                return _drawheadercolors;
            }
            set
            {
                _drawheadercolors = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Chooses between a 1-pixel bottom line and a full fill for the focused row; the setter
        /// does not invalidate, so a change shows at the next repaint.
        /// </summary>
        bool _selectionline = true;

        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Description("Ermöglicht das eine filigrane Linie, anstelle des kompletten Zeilenbereichs, zur Fokusierung des Datensatzes genutzt wird")]
        public bool SelectionLine
        {
            get
            {
                return _selectionline;
            }
            set
            {
                _selectionline = value;
            }
        }

        Color _selectionbackcolor = Color.CornflowerBlue;

        [System.ComponentModel.DefaultValue(typeof(Color), "CornflowerBlue")]
        [System.ComponentModel.Description("Zeichnet die Fokusierung der Zeile, ob als Linie oder der kompletten Zeilenbereich, in der angegebenen Farbe")]
        public Color SelectionBackColor
        {
            get
            {
                return _selectionbackcolor;
            }
            set
            {
                _selectionbackcolor = value;
                Invalidate();
            }
        }

        Color _selectionforecolor = Color.FromArgb(40,40,40);

        [System.ComponentModel.DefaultValue(typeof(Color), "40, 40, 40")]
        [System.ComponentModel.Description("Gibt die Schriftfarbe der fokusierten Zeile an")]
        public Color SelectionForeColor
        {
            get
            {
                return _selectionforecolor;
            }
            set
            {
                _selectionforecolor = value;
                Invalidate();
            }
        }

        Color _columnbackcolor = SystemColors.Control;

        [System.ComponentModel.DefaultValue(typeof(Color), "Control")]
        [System.ComponentModel.Description("Zeichnet den Hintergrund der Spaltenköpfe in der angegebenen Farbe")]
        public Color ColumnBackColor
        {
            get
            {
                return _columnbackcolor;
            }
            set
            {
                _columnbackcolor = value;
                Invalidate();
            }
        }

        Color _columnforecolor  = SystemColors.ControlText;

        [System.ComponentModel.DefaultValue(typeof(Color), "ControlText")]
        [System.ComponentModel.Description("Zeichnet die Schriftfarbe der Spaltenköpfe in der angegebenen Farbe")]
        public Color ColumnForeColor
        {
            get
            {
                return _columnforecolor;
            }
            set
            {
                _columnforecolor = value;
                Invalidate();
            }
        }

        Font _columnfont = SystemFonts.MenuFont;

        [System.ComponentModel.DefaultValue(typeof(SystemFonts), "MenuFont")]
        [System.ComponentModel.Description("Zeichnet die angegebene Schriftart in den Spaltenköpfen")]
        public Font ColumnFont
        {
            get
            {
                return _columnfont;
            }

            set
            {
                _columnfont = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Added to the x of the first column's text rectangle; it has no effect on rows that show
        /// an image, since that case rebuilds the rectangle.
        /// </summary>
        private int _itemleftpadding = 0;

        [System.ComponentModel.DefaultValue(0)]
        [System.ComponentModel.Description("Verschiebt den Text in der ersten Spalte um den angegebenen Betrag")]
        public int ItemLeftPadding
        {
            get
            {
                return _itemleftpadding;
            }
            set
            {
                _itemleftpadding = value;
                Invalidate();
            }
        }


        #endregion

        #region METHODS

        /// <summary>
        /// -1 means no auto-fill column; any other value makes every resize call AutoFillColumn
        /// again.
        /// </summary>
        int autofillcolumnindex = -1;
        /// <summary>
        /// The column gets the control width minus all other column widths, the scroll bar width
        /// and the horizontal margin, e.g. 500 - (100 + 150) - 17 - 6 = 227. A column of width 0
        /// stays hidden. The index is stored before the lookup, so an invalid index throws here and
        /// again on each resize.
        /// </summary>
        public void AutoFillColumn(int index)
        {
            autofillcolumnindex = index;

            try
            {
                if (Columns[index].Width > 0)
                {
                    Columns[index].Width = this.Width - Columns.Cast<ColumnHeader>().Where(col => col.Index != index).Sum(col => col.Width) - SystemInformation.VerticalScrollBarWidth - Margin.Horizontal;
                }
                

            }
            catch (Exception e)
            {
                throw e;
            }

        }

        

        protected override void OnColumnWidthChanging(ColumnWidthChangingEventArgs e)
        {
            // A column narrowed to width 0 stays hidden: any drag that would widen it is
            // cancelled, and base is not called, so ColumnWidthChanging subscribers do not see it.
            if (Columns[e.ColumnIndex].Width == 0 & e.NewWidth > 0)
            {
                e.Cancel = true;
            }
            else 
                base.OnColumnWidthChanging(e);
        }

        protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
        {
            base.OnColumnWidthChanged(e);
        }

        /// <summary>
        /// The fill width is recomputed before base raises SizeChanged, and Update paints the
        /// result at once.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            if (autofillcolumnindex > -1)
            AutoFillColumn(autofillcolumnindex);
            this.Update();
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Sorting runs before base, so ColumnClick subscribers see the list already sorted and the
        /// arrow already moved.
        /// </summary>
        protected override void OnColumnClick(ColumnClickEventArgs e)
        {

            SortByColumn(e.Column);

            base.OnColumnClick(e);
        }

        /// <summary>
        /// The direction is read back from the arrow in the header text, not kept in a field. With
        /// the default startsort, a first click on a column gives "↑ Name", a second click finds "↑
        /// " and gives "↓ Name", and a click on another column strips the first back to "Name" and
        /// sorts the new one ascending.
        /// </summary>
        public void SortByColumn(int index, SortOrder startsort = SortOrder.Ascending)
        {
            ColumnHeader col = Columns[index];

            SortOrder sortOrder;

            // Falls noch keine Sortierspalte definiert ist
            // wird die Sortierreihenfolge auf startsort gesetzt
            if (SortingColumn == null)
                sortOrder = startsort;
            else
            {
                // Ist dies die aufsteigend sortierte Sortierspalte absteigend sortieren, ansonsten aufsteigend
                if (col == SortingColumn)
                {
                    // Substring(2) below drops two characters unconditionally, so the sorting
                    // column's text must still carry its arrow prefix when the next sort starts.
                    if (SortingColumn.Text.StartsWith("↑ "))
                    {
                        sortOrder = SortOrder.Descending;
                    }
                    else
                    {
                        sortOrder = SortOrder.Ascending;
                    }
                }
                else
                {
                    sortOrder = SortOrder.Ascending;
                }

                // Die bisherige Sortierspalte auf "nicht sortiert" setzen
                SortingColumn.Text = SortingColumn.Text.Substring(2);
            }

            // Spaltenköpfe updaten
            SortingColumn = col;
            if (sortOrder == SortOrder.Ascending)
            {
                SortingColumn.Text = "↑ " + SortingColumn.Text;
            }
            else
            {
                SortingColumn.Text = "↓ " + SortingColumn.Text;
            }

            // ListviewComparer erstellen
            this.ListViewItemSorter = new ListViewComparer(index, sortOrder);
            // Listview sortieren
            Sort();

        }

        #endregion
        #region -- METHODS

        /// <summary>
        /// Method for swaping subitem value and column position
        /// </summary>
        /// <param name="fromIndex"></param>
        /// <param name="toIndex"></param>
        public void SwapSubItems(int fromIndex, int toIndex)
        {

            // The entry at the lower index is moved to the higher one and those between shift left
            // by one: from 1 to 3 turns subitems A B C D into A C D B, and (3, 1) acts the same.
            if (fromIndex == toIndex) return;

            if (fromIndex > toIndex)
            {
                int fromI = fromIndex;
                fromIndex = toIndex;
                toIndex = fromI;
            }

            BeginUpdate();

            try
            {

                // Every item needs more than toIndex subitems, or Insert throws partway with
                // earlier items already changed; the finally block still calls EndUpdate.
                foreach (ListViewItem item in Items)
                {
                    // Subitem an cache nehmen
                    ListViewItem.ListViewSubItem sub = item.SubItems[fromIndex];
                    // Subitem entfernen
                    item.SubItems.RemoveAt(fromIndex);
                    // Subitem an neuen Index reinsertn
                    item.SubItems.Insert(toIndex, sub);
                }

                // Headers are moved only when toIndex is a column index; otherwise only the
                // subitems move.
                if (Columns.Count > toIndex)
                {
                    ColumnHeader col = Columns[fromIndex];
                    Columns.RemoveAt(fromIndex);
                    Columns.Insert(toIndex, col);
                }
            }
            finally { EndUpdate(); }


        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {

            e.DrawDefault = false;

            e.DrawBackground();

            var _foreColor = e.SubItem.ForeColor;

            // Kopfzeilendetail
            // header-detail
            if (_drawheadercolors && e.Item is ListViewItemEx)
            using (SolidBrush brush = new SolidBrush(((ListViewItemEx)e.Item).HeaderColor)) e.Graphics.FillRectangle(brush, new Rectangle(e.Item.Bounds.Location, new Size(3, e.Item.Bounds.Height)));

            // Ermitteln ob ein Image zum darstellen vorhanden ist
            Image _img = null;
            // An image is looked up only when the item has an ImageList and either an index other
            // than -1 or a non-empty key.
            if (e.Item.ImageList != null && (e.Item.ImageIndex != -1 || e.Item.ImageKey != ""))
            {
                // An ImageIndex from 0 to Images.Count is used directly; otherwise the key is
                // tried, and a key not in the list yields an empty bitmap 5 pixels smaller than
                // the row height, which still reserves room before the text.
                if (e.Item.ImageIndex < 0 || e.Item.ImageIndex > e.Item.ImageList.Images.Count)
                    if (!e.Item.ImageList.Images.ContainsKey(e.Item.ImageKey)) _img = new Bitmap(e.Bounds.Height - 5, e.Bounds.Height - 5);
                    else
                        _img = e.Item.ImageList.Images[e.Item.ImageKey];
                else
                    _img = e.Item.ImageList.Images[e.Item.ImageIndex];
            }

            // Falls eine Imageliste zugewiesen ist und ein Image vorhanden ist
            // das Image zeichnen
            if (e.Item.ImageList != null && _img != null)
                e.Graphics.DrawImage(_img, new Rectangle(new Point(e.Item.Bounds.X + 3, e.Item.Bounds.Y + 3), new Size(e.Item.Bounds.Height - 6, e.Item.Bounds.Height - 6)));

            // Falls die Zeile fokusiert ist jetzt diese in der gewünschten Auswahlfarbe zeichnen
            if ((e.ItemState & ListViewItemStates.Focused) != 0)
            {
                // The mark follows the Focused state, not Selected; the line sits on the bottom
                // pixel row, from x 0 to the subitem's right edge, and either mode switches the
                // text to SelectionForeColor.
                if (_selectionline)
                using (Pen pen = new Pen(_selectionbackcolor, 1) { Alignment = PenAlignment.Inset }) e.Graphics.DrawLine(pen, new Point(0, e.Bounds.Bottom - 1), new Point(e.Bounds.Right, e.Bounds.Bottom - 1));
                else
                using (SolidBrush brush = new SolidBrush(_selectionbackcolor)) e.Graphics.FillRectangle(brush, e.Bounds);

                _foreColor = _selectionforecolor;
            }

            // Only the first subitem gets an adjusted rectangle: shifted by ItemLeftPadding plus 3
            // with header colors on, and 15 pixels narrower, so bounds x 0, width 120, padding 4
            // give x 7, width 105. With an image the rectangle is rebuilt to start after the
            // image's own pixel width, dropping padding and stripe offset.
            Rectangle _sr = e.SubItem != e.Item.SubItems[0] ? e.Bounds : new Rectangle(new Point(e.Bounds.Location.X + _itemleftpadding + (DrawHeaderColors? 3 : 0), e.Bounds.Location.Y), new Size(e.Bounds.Width - 15, e.Bounds.Height));
            // Mindestabstand gegenüber anzuzeigendem Image
            // Distance from last item to image
            if (e.Item.ImageList != null && _img != null)
                _sr = new Rectangle(e.Bounds.X + _img.Width, e.Bounds.Y, e.Bounds.Width - _img.Width, e.Bounds.Height);

            // The adjusted rectangle is used only for the subitem whose bounds contain the client
            // x 1, the first column. All others draw in their own bounds.
            if (e.SubItem.Bounds.Contains(ClientRectangle.Left + 1, e.Bounds.Y))
            TextRenderer.DrawText(e.Graphics, e.SubItem.Text, e.SubItem.Font, _sr, _foreColor, TextFormatFlags.Internal | TextFormatFlags.VerticalCenter);
            else
            TextRenderer.DrawText(e.Graphics, e.SubItem.Text, e.SubItem.Font, e.SubItem.Bounds, _foreColor, TextFormatFlags.Internal | TextFormatFlags.VerticalCenter);

            // base raises the DrawSubItem event after the custom drawing, so subscribers paint on
            // top of it.
            base.OnDrawSubItem(e);
        }

        /// <summary>
        /// Each header is filled with ColumnBackColor, closed by a 1-pixel dim gray line at its
        /// right edge and labelled in ColumnFont; the sort arrows come from the header text itself.
        /// </summary>
        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = false;

            using (SolidBrush brush = new SolidBrush(_columnbackcolor)) e.Graphics.FillRectangle(brush, e.Bounds);
            e.Graphics.DrawLine(Pens.DimGray, new Point(e.Bounds.Right - 1, e.Bounds.Top), new Point(e.Bounds.Right - 1, e.Bounds.Bottom));
            TextRenderer.DrawText(e.Graphics, e.Header.Text, _columnfont, e.Bounds, _columnforecolor, TextFormatFlags.Internal);

            base.OnDrawColumnHeader(e);
        }
        #endregion
        #endregion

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
            components = new System.ComponentModel.Container();
        }
    }
}
