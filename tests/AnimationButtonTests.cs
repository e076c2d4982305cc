using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ControlsEx.Tests
{
    public class AnimationButtonTests
    {
        [Fact]
        public void HoverTakesTheAnimateColoursAndAClickFlashesBackToThem()
        {
            var button = new AnimationButton { Animation = false, AnimationRegion = AnimationRgn.Background, BackColor = Color.White, ForeColor = Color.Black };
            using (Ui.Show(button))
            {
                button.Animate(true);
                Assert.Equal(button.AnimateColor.ToArgb(), button.BackColor.ToArgb());
                Assert.Equal(button.AnimateForeColor.ToArgb(), button.ForeColor.ToArgb());

                Ui.Call(button, "OnMouseDown", Ui.Left());
                Assert.Equal(Color.FromArgb(180, 229, 255).ToArgb(), button.BackColor.ToArgb());
                Ui.Call(button, "OnMouseUp", Ui.Left());
                Assert.Equal(button.AnimateColor.ToArgb(), button.BackColor.ToArgb());

                button.Animate(false);
                Assert.Equal(Color.White.ToArgb(), button.BackColor.ToArgb());
                Assert.Equal(Color.Black.ToArgb(), button.ForeColor.ToArgb());

                int clicks = 0;
                button.Click += (s, e) => clicks++;
                button.PerformClick();
                Assert.Equal(1, clicks);
            }
        }

        [Fact]
        public void RadiusRoundsTheCornersThatRectangleCornersNames()
        {
            var button = new AnimationButton { Animation = false, Size = new Size(100, 40), Radius = 15 };
            using (Ui.Show(button))
            {
                Assert.False(button.Region.IsVisible(1, 1));
                button.RectangleCorners = RectangleCorners.None;
                Assert.True(button.Region.IsVisible(1, 1));
            }
        }

        [Fact]
        public void BorderModeFadesTheBorderAndTheImageBackgroundOnly()
        {
            var button = new AnimationButton { Animation = false, BackColor = Color.White, Image = new Bitmap(16, 16), ImageBackColor = Color.LightSteelBlue };
            using (Ui.Show(button))
            {
                button.Animate(true);
                Assert.Equal(Color.White.ToArgb(), button.BackColor.ToArgb());
                Assert.Equal(button.AnimateColor.ToArgb(), button.BorderColor.ToArgb());
                Assert.Equal(Color.CornflowerBlue.ToArgb(), button.ImageBackColor.ToArgb());

                button.Animate(false);
                Assert.Equal(Color.LightSteelBlue.ToArgb(), button.ImageBackColor.ToArgb());
            }
        }

        [Fact]
        public void TheTooltipGetsTheTextAndDoubleBufferingCanBeSwitchedOff()
        {
            var button = new AnimationButton { Animation = false, ToolTipText = "Ein Hinweis", DoubleBuffering = false };
            using (Ui.Show(button))
            {
                Assert.Equal("Ein Hinweis", button.ToolTip.GetToolTip(button));
                Assert.False(button.DoubleBuffering);
                Assert.False((bool)typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(button));
            }
        }
    }
}
