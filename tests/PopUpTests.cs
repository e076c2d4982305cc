/*
 * Tests PopUp. PopIn with content shows the pop-up at the given point and fades its opacity up to
 * 1. A click in the close square hides it. Without content, PopIn shows nothing. Setting Content
 * replaces the single hosted item.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ControlsEx.Tests
{
    public class PopUpTests
    {
        [Fact]
        public void PopInShowsTheContentAndTheCloseButtonClosesIt()
        {
            using (var form = Ui.Show())
            {
                var content = new Label { Text = "Inhalt", Size = new Size(120, 60) };
                var popup = new PopUp(content) { Text = "Titel" };
                popup.PopIn(new Point(100, 120));

                // The pump waits for the fade to finish, not just for the pop-up to become
                // visible.
                Assert.True(Ui.Pump(() => popup.Visible && popup.Opacity >= 1));
                Assert.Equal(new Point(100, 120), popup.Location);
                // The content is hosted as the pop-up's only item.
                Assert.Same(content, ((ToolStripControlHost)popup.Items.Cast<ToolStripItem>().Single()).Control);
                Assert.True(content.Visible);

                // The close square's bounds are read from a private field, and they must not be
                // empty once the pop-up is shown.
                var close = Ui.Field<Rectangle>(popup, "closebounds");
                Assert.False(close.IsEmpty);
                // The content lies below the title bar, so a click on the close square reaches the pop-up.
                Assert.Null(popup.GetChildAtPoint(new Point(close.X + close.Width / 2, close.Y + close.Height / 2)));
                Ui.Call(popup, "OnMouseClick", Ui.Left(close.X + close.Width / 2, close.Y + close.Height / 2));
                Assert.True(Ui.Pump(() => !popup.Visible));
            }
        }

        [Fact]
        public void WithoutContentNothingPopsUp()
        {
            using (Ui.Show())
            {
                var popup = new PopUp();
                popup.PopIn(new Point(100, 120));
                // The pump runs for 200 ms with a condition that never holds, giving any delayed
                // show time to happen before the assert.
                Ui.Pump(() => false, 200);
                Assert.False(popup.Visible);
            }
        }

        [Fact]
        public void ANewContentReplacesTheOld()
        {
            var popup = new PopUp(new Label());
            var second = new Button();
            popup.Content = second;
            // After the replacement there is still exactly one item, and it hosts the new control.
            Assert.Same(second, ((ToolStripControlHost)popup.Items.Cast<ToolStripItem>().Single()).Control);
        }
    }
}
