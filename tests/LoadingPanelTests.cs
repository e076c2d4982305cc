using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ControlsEx.Tests
{
    public class LoadingPanelTests
    {
        [Fact]
        public void TurnsWhileLoadingAndLeavesItsParentWhenDone()
        {
            // Messages are pumped only once the worker has stopped turning: it invalidates the
            // double-buffered panel from its own thread, which Mono's back buffer is not safe for
            // while the form paints.
            using (var form = Ui.Show())
            {
                var panel = new LoadingPanel { Dock = DockStyle.Fill };
                form.Controls.Add(panel);
                Assert.True(SpinWait.SpinUntil(() => panel.Rotate > 0, 5000));
                int seen = panel.Rotate;
                Assert.True(SpinWait.SpinUntil(() => panel.Rotate != seen, 5000));
                Assert.Contains(panel, form.Controls.Cast<Control>());

                panel.Loading = false;
                Thread.Sleep(100);

                Assert.True(Ui.Pump(() => !form.Controls.Contains(panel)));
            }
        }
    }
}
