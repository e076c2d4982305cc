using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ControlsEx.Tests
{
    /// <summary>
    /// Without animation: the slide invalidates the double-buffered switch from worker threads,
    /// which Mono's back buffer is not safe for (a native double free now and then).
    /// </summary>
    public class SwitchButtonTests
    {
        [Theory]
        [InlineData(RightToLeft.No, true, new[] { CheckState.Indeterminate, CheckState.Unchecked, CheckState.Checked })]
        [InlineData(RightToLeft.No, false, new[] { CheckState.Unchecked, CheckState.Checked })]
        [InlineData(RightToLeft.Yes, true, new[] { CheckState.Unchecked, CheckState.Indeterminate, CheckState.Checked })]
        [InlineData(RightToLeft.Yes, false, new[] { CheckState.Unchecked, CheckState.Checked })]
        public void LeftClicksMoveTheKnobToTheNextState(RightToLeft direction, bool threestate, CheckState[] expected)
        {
            var button = new SwitchButton { Animation = false, Size = new Size(100, 30), RightToLeft = direction, CheckThreeState = threestate };
            using (Ui.Show(button))
            {
                var raised = new List<CheckState>();
                button.CheckStateChanged += (s, e) => { raised.Add(e.CheckState); Assert.Equal(e.CheckState == CheckState.Checked, e.Checked); };
                foreach (var state in expected)
                {
                    Ui.Call(button, "OnMouseClick", Ui.Left());
                    Assert.Equal(state, button.CheckState);
                    Assert.Equal(state == CheckState.Checked, button.Checked);
                    bool left = (state == CheckState.Checked) == (direction == RightToLeft.No);
                    int x = state == CheckState.Indeterminate ? 100 / 2 - 25 / 2 : left ? 1 : 100 - 25 - 1;
                    Assert.Equal(new Rectangle(x, 1, 25, 28), Ui.Field<Rectangle>(button, "buttonbounds"));
                }
                Assert.Equal(expected, raised.ToArray());
                Ui.Call(button, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
                Assert.Equal(expected.Length, raised.Count);
            }
        }

        [Fact]
        public void AStateSetInCodeIsAnnouncedAndTheBorderFollowsTheEdges()
        {
            var button = new SwitchButton { Animation = false, Size = new Size(100, 30), BorderColor = Color.Black };
            using (Ui.Show(button))
            {
                var raised = new List<CheckState>();
                button.CheckStateChanged += (s, e) => raised.Add(e.CheckState);
                button.CheckState = CheckState.Indeterminate;
                Assert.Equal(new[] { CheckState.Indeterminate }, raised.ToArray());

                // A repaint of a part away from the knob draws no border inside the control.
                using (var bitmap = new Bitmap(100, 30))
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);
                    Ui.Call(button, "OnPaint", new PaintEventArgs(graphics, new Rectangle(80, 5, 15, 10)));
                    Assert.All(Enumerable.Range(3, 24), y => Assert.True(bitmap.GetPixel(80, y).GetBrightness() > 0.5));
                }
            }
        }

        [Fact]
        public void EnablingBringsBackTheColoursItHadBeforeDisabling()
        {
            var button = new SwitchButton { Animation = false };
            using (Ui.Show(button))
            {
                button.ColorActive = Color.Red;
                button.BackColor = Color.Yellow;

                button.Enabled = false;
                Assert.Equal(Color.Gray, button.ColorActive);
                Assert.Equal(Color.Gray, button.ColorInactive);
                Assert.Equal(Color.LightGray, button.BackColor);

                button.Enabled = true;
                Assert.Equal(Color.Red, button.ColorActive);
                Assert.Equal(Color.LightGray, button.ColorInactive);
                Assert.Equal(Color.Yellow, button.BackColor);
            }
        }
    }
}
