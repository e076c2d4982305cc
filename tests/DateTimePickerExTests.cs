/*
 * Tests DateTimePickerEx in two ways: by typing characters, sent as WM_CHAR messages straight to
 * WndProc, and by its non-public calendar and clear labels, reached through reflection. The
 * expected text follows the dd.MM.yyyy form. A digit that cannot fit a field is padded or dropped,
 * and the caret jumps to the next field. Value stays null until a full date is typed, and becomes
 * DBNull after clearing.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ControlsEx.Tests
{
    public class DateTimePickerExTests : GermanCulture
    {

        /// <summary>
        /// Unless clear is false, the text is emptied and the caret put at 0 before the keys are
        /// sent, so each call types a fresh date.
        /// </summary>
        static void Type(DateTimePickerEx box, string keys, bool clear = true)
        {
            if (clear)
            {
                box.Text = "";
                box.SelectionStart = 0;
            }
            foreach (char key in keys)
                Ui.Call(box, "WndProc", Message.Create(box.Handle, 0x0102 /*WM_CHAR*/, (IntPtr)key, IntPtr.Zero));
        }

        /// <summary>
        /// Reads a non-public instance property of the picker by name.
        /// </summary>
        static T Part<T>(DateTimePickerEx box, string name) => (T)typeof(DateTimePickerEx).GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);

        [Fact]
        public void TypedDigitsFollowTheDayAndMonthRulesAndSetTheValue()
        {
            var box = new DateTimePickerEx();
            using (Ui.Show(box))
            {
                Type(box, "1503202");
                // Seven digits leave the year incomplete, so no date is set yet.
                Assert.Null(box.Value);
                Type(box, "15032024");
                Assert.Equal(new DateTime(2024, 3, 15), box.Value);
                Assert.Equal("15.03.2024", box.Text);

                Type(box, "5");
                // A day cannot begin with 5, so "5" becomes day 05.
                Assert.Equal("05.", box.Text.Substring(0, 3));
                Type(box, "35");
                // The 3 fits as a tens digit, but day 35 cannot exist, so the 5 is dropped and the
                // units place stays blank.
                Assert.Equal("3 .", box.Text.Substring(0, 3));
                Type(box, "0113");
                // Month 1 is kept and the 3 is dropped, because month 13 does not exist.
                Assert.Equal("01.1 .", box.Text.Substring(0, 6));
                Type(box, "014");
                Assert.Equal("01.04.", box.Text.Substring(0, 6));
                Assert.Equal(6, box.SelectionStart);
                Type(box, "31132024");
                // The digits 3,1 make day 31, 1 starts the month, 3 is dropped, and 2 makes month
                // 12. The remaining 0,2,4 go into the year as "024".
                Assert.Equal("31.12.024", box.Text.Substring(0, 9));

                // Typing over a selected field of a whole date keeps the other fields.
                Type(box, "24122023");
                box.Select(3, 2);
                Type(box, "5", false);
                Assert.Equal("24.05.2023", box.Text);
                // Typing over the selected month writes 05 and moves the caret on to the year at
                // index 6.
                Assert.Equal(6, box.SelectionStart);
                box.Select(0, 2);
                Type(box, "7", false);
                Assert.Equal("07.05.2023", box.Text);

                // A second digit typed after a blank first one.
                box.Text = "";
                box.SelectionStart = 1;
                Type(box, "5", false);
                box.SelectionStart = 4;
                Type(box, "5", false);
                // With the caret on the units place of a blank field, the digit goes there and the
                // tens place stays blank.
                Assert.Equal(" 5. 5.", box.Text);
            }
        }

        [Fact]
        public void TheCalendarPickSetsTheDateAndTheClearButtonEmptiesIt()
        {
            var box = new DateTimePickerEx();
            using (Ui.Show(box))
            {
                var calendar = Part<ToolStripDropDown>(box, "CalendarPage");
                Ui.Call(Part<Label>(box, "CalendarLabel"), "OnMouseDown", Ui.Left());
                Assert.True(Ui.Pump(() => calendar.Visible));

                var month = ((ToolStripControlHost)calendar.Items[0]).Control as MonthCalendar;
                Ui.Call(month, "OnDateSelected", new DateRangeEventArgs(new DateTime(2023, 7, 9), new DateTime(2023, 7, 9)));
                Assert.Equal(new DateTime(2023, 7, 9), box.Value);
                Assert.Equal("09.07.2023", box.Text);
                Assert.True(Ui.Pump(() => !calendar.Visible));

                Ui.Call(Part<Label>(box, "ClearDateLabel"), "OnMouseDown", Ui.Left());
                Assert.Equal(DBNull.Value, box.Value);
                Assert.Equal("", box.Text.Trim(' ', '.'));

                box.Value = new DateTime(2023, 7, 9);
                box.ClearDate();
                Assert.Equal(DBNull.Value, box.Value);
                Assert.Equal("", box.Text.Trim(' ', '.'));
            }
        }
    }
}
