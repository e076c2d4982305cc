/*
 * Tests ListViewEx in Details view. List builds three columns (Name, Menge, Datum) and fills them
 * from string rows, and Column reads one column's texts back. The tests check header-click sorting
 * with arrow markers in the header text, owner drawing, the first column's left padding,
 * AutoFillColumn, SwapSubItems, and that a zero-width column cannot be widened. Protected handlers
 * are called directly through Ui.Call.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ControlsEx.Tests
{
    public class ListViewExTests : GermanCulture
    {

        static ListViewEx List(params string[][] rows)
        {
            var list = new ListViewEx { View = View.Details, Width = 500, Height = 200 };
            list.Columns.Add("Name", 100);
            list.Columns.Add("Menge", 100);
            list.Columns.Add("Datum", 150);
            foreach (var row in rows) list.Items.Add(new ListViewItemEx(row[0]) { SubItems = { row[1], row[2] } });
            return list;
        }

        static string[] Column(ListViewEx list, int index) => list.Items.Cast<ListViewItem>().Select(i => i.SubItems[index].Text).ToArray();

        [Fact]
        public void AHeaderClickSortsByThatColumnAndASecondClickReverses()
        {
            var list = List(new[] { "Birne", "12", "03.02.2024" }, new[] { "apfel", "7", "15.11.2023" }, new[] { "Kiwi", "120", "01.06.2024" });
            using (Ui.Show(list))
            {
                Ui.Call(list, "OnColumnClick", new ColumnClickEventArgs(1));
                // Quantities sort as numbers: 7, 12, 120. As text they would sort "12", "120",
                // "7".
                Assert.Equal(new[] { "7", "12", "120" }, Column(list, 1));
                Assert.Equal("↑ Menge", list.Columns[1].Text);

                Ui.Call(list, "OnColumnClick", new ColumnClickEventArgs(1));
                Assert.Equal(new[] { "120", "12", "7" }, Column(list, 1));
                Assert.Equal("↓ Menge", list.Columns[1].Text);

                Ui.Call(list, "OnColumnClick", new ColumnClickEventArgs(2));
                // Dates sort by calendar, so 15.11.2023 comes first, although as text 01.06.2024
                // would. The previously sorted column loses its arrow.
                Assert.Equal(new[] { "15.11.2023", "03.02.2024", "01.06.2024" }, Column(list, 2));
                Assert.Equal("Menge", list.Columns[1].Text);
                Assert.Equal("↑ Datum", list.Columns[2].Text);

                list.SortByColumn(0);
                // "apfel" comes before "Birne", so the name sort ignores case. An ordinal
                // comparison would put the capital B first.
                Assert.Equal(new[] { "apfel", "Birne", "Kiwi" }, Column(list, 0));
            }
        }

        [Fact]
        public void TheDetailsListIsOwnerDrawn()
        {
            var list = List(new[] { "Birne", "12", "03.02.2024" });
            int headers = 0, cells = 0;
            list.DrawColumnHeader += (s, e) => headers++;
            list.DrawSubItem += (s, e) => cells++;
            using (Ui.Show(list))
            {
                Assert.True(list.OwnerDraw);
                list.Invalidate();
                // Pump waits until both header and subitem drawing have been raised at least once
                // after the invalidate.
                Assert.True(Ui.Pump(() => headers > 0 && cells > 0));
            }
        }

        [Fact]
        public void TheFirstColumnKeepsItsLeftPaddingWhereverTheListStands()
        {
            var list = List(new[] { "Birne", "12", "03.02.2024" });
            // The list is moved away from x 0, so the padding has to be measured from the cell
            // bounds and not from the list's position.
            list.Left = 150;
            list.ItemLeftPadding = 40;
            using (Ui.Show(list))
            using (var bitmap = new Bitmap(list.Width, list.Height))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                var item = list.Items[0];
                var bounds = item.SubItems[0].Bounds;
                graphics.Clear(Color.White);
                Ui.Call(list, "OnDrawSubItem", new DrawListViewSubItemEventArgs(graphics, bounds, item, item.SubItems[0], 0, 0, list.Columns[0], 0));
                // ink reports whether any pixel darker than half brightness lies between the given
                // x values within the cell's height.
                Func<int, int, bool> ink = (from, to) => Enumerable.Range(from, to - from).Any(x => Enumerable.Range(bounds.Top, bounds.Height).Any(y => bitmap.GetPixel(x, y).GetBrightness() < 0.5));
                Assert.False(ink(bounds.Left, bounds.Left + 38));
                // The range 38 to 40 is left unchecked as slack. Ink must start at the 40-pixel
                // padding.
                Assert.True(ink(bounds.Left + 40, bounds.Right));
            }
        }

        [Fact]
        public void AutoFillColumnGivesTheColumnTheWidthLeftOver()
        {
            var list = List();
            using (Ui.Show(list))
            {
                list.AutoFillColumn(2);
                // The last column gets the list width minus the two 100-pixel columns, the
                // vertical scroll bar and the margin. With a width of 500 that is 300 minus scroll
                // bar and margin.
                Assert.Equal(500 - 100 - 100 - SystemInformation.VerticalScrollBarWidth - list.Margin.Horizontal, list.Columns[2].Width);
                list.Width = 600;
                // Resizing the list to 600 recomputes the fill width without another call.
                Assert.Equal(600 - 100 - 100 - SystemInformation.VerticalScrollBarWidth - list.Margin.Horizontal, list.Columns[2].Width);
            }
        }

        [Fact]
        public void SwapSubItemsMovesAColumnWithItsSubitems()
        {
            var list = List(new[] { "Birne", "12", "03.02.2024" });
            using (Ui.Show(list))
            {
                list.SwapSubItems(2, 0);
                Assert.Equal(new[] { "12", "03.02.2024", "Birne" }, list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                // SwapSubItems(2, 0) moves the first column to index 2 and shifts the others left.
                // Subitems and headers move together.
                Assert.Equal(new[] { "Menge", "Datum", "Name" }, list.Columns.Cast<ColumnHeader>().Select(c => c.Text));
            }
        }

        [Fact]
        public void AHiddenColumnCannotBeWidened()
        {
            var list = List();
            list.Columns[1].Width = 0;
            using (Ui.Show(list))
            {
                var widen = new ColumnWidthChangingEventArgs(1, 40);
                Ui.Call(list, "OnColumnWidthChanging", widen);
                // Column 1 was set to width 0 before showing, so widening it is cancelled. Column
                // 0 keeps its width change.
                Assert.True(widen.Cancel);
                var narrow = new ColumnWidthChangingEventArgs(0, 40);
                Ui.Call(list, "OnColumnWidthChanging", narrow);
                Assert.False(narrow.Cancel);
            }
        }
    }
}
