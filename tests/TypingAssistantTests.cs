using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ControlsEx.Tests
{
    public class TypingAssistantTests
    {
        [Fact]
        public void IdledFiresOnceAfterTheLastTextChange()
        {
            var assistant = new TypingAssistant(200);
            int idled = 0;
            long firedAt = 0;
            var watch = Stopwatch.StartNew();
            assistant.Idled += (s, e) => { firedAt = watch.ElapsedMilliseconds; Interlocked.Increment(ref idled); };

            long last = 0;
            for (int i = 0; i < 3; i++)
            {
                last = watch.ElapsedMilliseconds;
                assistant.TextChanged();
                Thread.Sleep(100);
            }
            Assert.Equal(0, idled);
            Thread.Sleep(500);

            Assert.Equal(1, idled);
            Assert.InRange(firedAt - last, 190, 400);
        }
    }
}
