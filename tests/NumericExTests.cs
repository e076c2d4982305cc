/*
 * Tests NumericEx's mouse events. It raises MouseEnter and MouseLeave with MouseEventArgs, and on
 * leave it reports the clicks made since the last enter in both Clicks and Delta. Events that
 * start in its inner text box reach the same handlers.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace ControlsEx.Tests
{
    public class NumericExTests
    {
        [Fact]
        public void EnterAndLeaveReportTheClicksCountedInside()
        {
            var numeric = new NumericEx();
            using (Ui.Show(numeric))
            {
                var entered = new List<MouseEventArgs>();
                var left = new List<MouseEventArgs>();
                numeric.MouseEnter += (s, e) => entered.Add(e);
                numeric.MouseLeave += (s, e) => left.Add(e);

                Ui.Call(numeric, "OnMouseEnter", System.EventArgs.Empty);
                Ui.Call(numeric, "OnMouseClick", Ui.Left());
                Ui.Call(numeric, "OnMouseClick", Ui.Left());
                Ui.Call(numeric, "OnMouseLeave", System.EventArgs.Empty);
                Ui.Call(numeric, "OnMouseEnter", System.EventArgs.Empty);
                Ui.Call(numeric, "OnMouseLeave", System.EventArgs.Empty);

                Assert.Equal(2, entered.Count);
                // Two clicks between the first enter and leave are reported as 2. The second enter
                // starts counting again, so its leave reports 0.
                Assert.Equal(new[] { 2, 0 }, left.ConvertAll(e => e.Clicks));
                Assert.Equal(new[] { 2, 0 }, left.ConvertAll(e => e.Delta));
            }
        }

        [Fact]
        public void TheInnerTextBoxRaisesTheEventsToo()
        {
            var numeric = new NumericEx();
            using (Ui.Show(numeric))
            {
                int entered = 0, left = 0;
                numeric.MouseEnter += (s, e) => entered++;
                numeric.MouseLeave += (s, e) => left++;
                // Controls[1] is taken as the inner text box. Calling its handlers must raise the
                // NumericEx events once each.
                Ui.Call(numeric.Controls[1], "OnMouseEnter", System.EventArgs.Empty);
                Ui.Call(numeric.Controls[1], "OnMouseLeave", System.EventArgs.Empty);
                Assert.Equal(1, entered);
                Assert.Equal(1, left);
            }
        }
    }
}
