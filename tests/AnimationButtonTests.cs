/*
 * Tests AnimationButton inside a shown form, using the Ui helpers to call protected handlers and
 * read private fields. Each button has Animation set to false, and the asserts read colours right
 * after Animate, so Animate(true) and Animate(false) are expected to reach their end colours at
 * once. The tests cover hover and press colours, fade end points, layout bounds, rounded regions,
 * border mode, the tooltip and double buffering.
 */
using System;
using System.Collections.Generic;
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
            // Background mode is chosen so that both the back and fore colours take the animate
            // colours.
            var button = new AnimationButton { Animation = false, AnimationRegion = AnimationRgn.Background, BackColor = Color.White, ForeColor = Color.Black };
            using (Ui.Show(button))
            {
                button.Animate(true);
                Assert.Equal(button.AnimateColor.ToArgb(), button.BackColor.ToArgb());
                Assert.Equal(button.AnimateForeColor.ToArgb(), button.ForeColor.ToArgb());

                Ui.Call(button, "OnMouseDown", Ui.Left());
                // Pressing shows a fixed light blue. Releasing while still hovered goes back to
                // AnimateColor rather than to the original BackColor.
                Assert.Equal(Color.FromArgb(180, 229, 255).ToArgb(), button.BackColor.ToArgb());
                Ui.Call(button, "OnMouseUp", Ui.Left());
                Assert.Equal(button.AnimateColor.ToArgb(), button.BackColor.ToArgb());

                button.Animate(false);
                // Leaving restores the white and black that were set before the form was shown.
                Assert.Equal(Color.White.ToArgb(), button.BackColor.ToArgb());
                Assert.Equal(Color.Black.ToArgb(), button.ForeColor.ToArgb());

                int clicks = 0;
                button.Click += (s, e) => clicks++;
                // After the animation cycle, a programmatic click still raises Click exactly once.
                button.PerformClick();
                Assert.Equal(1, clicks);
            }
        }

        [Fact]
        public void ColoursSetAfterShowingAreWhereTheFadesStartAndEnd()
        {
            var button = new AnimationButton { Animation = false, AnimationRegion = AnimationRgn.Background, BackColor = Color.White };
            using (Ui.Show(button))
            {
                button.BackColor = Color.Yellow;
                button.Animate(true);
                button.Animate(false);
                // The yellow set after showing, not the white from construction, is the colour the
                // fade returns to.
                Assert.Equal(Color.Yellow.ToArgb(), button.BackColor.ToArgb());

                button.AnimationColorCount = 12;
                // 12 steps give 13 colours, because the list holds both the start and the end of
                // the fade.
                Assert.Equal(13, Ui.Field<List<Color>>(button, "colors_background").Count);

                // In Border mode only the border colour changes, and the button is painted again.
                button.AnimationRegion = AnimationRgn.Border;
                // This pump's condition never holds, so it just drains pending messages for 100
                // ms. Paints queued earlier are then not counted below.
                Ui.Pump(() => false, 100);
                int paints = 0;
                button.Paint += (s, e) => paints++;
                button.Animate(true);
                // Pump returns whether the condition became true within 1000 ms.
                Assert.True(Ui.Pump(() => paints > 0, 1000));
            }
        }

        [Fact]
        public void PaddingAndTextChangesLayTheButtonOutAgain()
        {
            var button = new AnimationButton { Animation = false, Size = new Size(100, 40), Radius = 5 };
            using (Ui.Show(button))
            {
                button.Padding = new Padding(6);
                // With Size 100x40 and Padding 6, the border starts 7 pixels in on each side. Its
                // width is 100 - 14 = 86 and its height is 40 - 14 = 26. The text sits a further 6
                // pixels inside, giving a width of 86 - 12 = 74 and a height of 26 - 12 = 14.
                Assert.Equal(new Rectangle(7, 7, 86, 26), button.BorderBounds);
                Assert.Equal(new Rectangle(13, 13, 74, 14), button.TextBounds);

                button.AutoSizeWidth = true;
                int width = button.BorderBounds.Width;
                button.Text = "Ein viel längerer Text";
                // With AutoSizeWidth on, a longer text makes the border wider.
                Assert.True(button.BorderBounds.Width > width);
            }
        }

        [Fact]
        public void RadiusRoundsTheCornersThatRectangleCornersNames()
        {
            var button = new AnimationButton { Animation = false, Size = new Size(100, 40), Radius = 15 };
            using (Ui.Show(button))
            {
                // A radius of 15 cuts the top-left corner, so pixel (1,1) lies outside the region.
                // With no corner named, the region is the full rectangle again.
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
                // AnimationRegion is left unset here. The asserts show that only the border and
                // the image background change, and the image background turns CornflowerBlue.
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
                // Reflection reads the protected DoubleBuffered property, to check that the
                // DoubleBuffering setting reached the control itself.
                Assert.False((bool)typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(button));
            }
        }
    }
}
