using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ControlsEx.Tests
{
    public class LoadingPanelTests
    {
        [Fact]
        public void TurnsWhileLoadingAndLeavesItsParentWhenDone()
        {
            var panel = new LoadingPanel { Dock = DockStyle.Fill };
            using (var form = Ui.Show(panel))
            {
                Assert.True(Ui.Pump(() => panel.Rotate > 0));
                int seen = panel.Rotate;
                Assert.True(Ui.Pump(() => panel.Rotate != seen));
                Assert.Contains(panel, form.Controls.Cast<Control>());

                panel.Loading = false;

                Assert.True(Ui.Pump(() => !form.Controls.Contains(panel)));
            }
        }
    }
}
