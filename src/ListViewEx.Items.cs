using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace System.Windows.Forms
{
    /// <summary>
    /// Sorts ListView rows by one column, trying numeric, then date, then ordinal-free string
    /// comparison, and inverts the result for any order other than Ascending.
    /// </summary>
    public class ListViewComparer : IComparer
    {
        private int ColumnNumber;
        private SortOrder SortOrder;
        public ListViewComparer(int column_number, SortOrder sort_order)
        {
            ColumnNumber = column_number;
            SortOrder = sort_order;
        }
        public int Compare(object object_x, object object_y)
        {
            ListViewItem a = object_x as ListViewItem;
            ListViewItem b = object_y as ListViewItem;
            // A row with fewer subitems than the column index compares as an empty string instead
            // of throwing.
            string aa = a.SubItems.Count > ColumnNumber ? a.SubItems[ColumnNumber].Text : "";
            string bb = b.SubItems.Count > ColumnNumber ? b.SubItems[ColumnNumber].Text : "";
            int cmp;
            // Both cells must parse for a typed comparison; if only one parses, the pair falls
            // back to text comparison, so mixed columns are not ordered consistently. Numbers take
            // no thousands separator, as a German date such as 03.02.2024 would parse as one.
            if (double.TryParse(aa, NumberStyles.Float, CultureInfo.CurrentCulture, out double a_out) && double.TryParse(bb, NumberStyles.Float, CultureInfo.CurrentCulture, out double b_out))
                cmp = a_out.CompareTo(b_out);
            else if (DateTime.TryParse(aa, out DateTime a_date) && DateTime.TryParse(bb, out DateTime b_date))
                cmp = a_date.CompareTo(b_date);
            else
                cmp = aa.CompareTo(bb);
            // SortOrder.None is treated like Descending here.
            if (SortOrder == SortOrder.Ascending)
                return cmp;
            else
                return -cmp;
        }
    }

    public class ListViewItemEx : ListViewItem
    {
        
        public Color HeaderColor { get; set; } = Color.White;

        public ListViewItemEx() : base()
        {
            
        }
        public ListViewItemEx(string text) : base(text)
        {
            this.Text = text;
        }
    }
}
