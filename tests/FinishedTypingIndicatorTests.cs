/*
 * Tests when FinishedTypingIndicator raises FinishedTyping for a text box on a shown form,
 * counting firings in _fired. xUnit builds a new instance for each test, so every test starts with
 * its own form and a count of zero.
 */
using System.Diagnostics;
using System.Windows.Forms;
using Xunit;

namespace com.mivenia.framework.common.ui.Tests
{
    using Assert = Xunit.Assert;

    [Collection("Forms")]
    public sealed class FinishedTypingIndicatorTests : System.IDisposable
    {
        private readonly Form _form = new Form();
        private readonly TextBox _textBox = new TextBox();
        private int _fired;

        public FinishedTypingIndicatorTests()
        {
            _form.Controls.Add(_textBox);
            _form.Show();
        }

        public void Dispose()
        {
            _form.Dispose();
        }

        private FinishedTypingIndicator Indicator(int timeout, bool active)
        {
            var indicator = new FinishedTypingIndicator(_textBox, timeout) { Active = active };
            indicator.FinishedTyping += (s, e) => _fired++;
            return indicator;
        }

        /// <summary>
        /// Pumps the message queue while waiting, so timers and events of this thread are handled;
        /// a plain sleep would hold them back.
        /// </summary>
        private static void Wait(int milliseconds)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
        }

        [Fact]
        public void FiresOnceAfterTypingPauses()
        {
            // Both changes fall within 100 ms, so together they yield one firing.
            Indicator(100, true);
            _textBox.Text = "a";
            _textBox.Text = "ab";
            Wait(400);
            Assert.Equal(1, _fired);

            // No change since the last firing: nothing more.
            Wait(300);
            Assert.Equal(1, _fired);
        }

        [Fact]
        public void EveryChangeRestartsTheCountdown()
        {
            // The last change is at 250 ms; at 500 ms only 250 ms have passed, under the 400 ms
            // timeout, while at 900 ms 650 ms have.
            Indicator(400, true);
            _textBox.Text = "a";
            Wait(250);
            _textBox.Text = "ab";
            Wait(250);
            Assert.Equal(0, _fired);
            Wait(400);
            Assert.Equal(1, _fired);
        }

        [Fact]
        public void InactiveOrDisposedIndicatorStaysSilent()
        {
            var indicator = new FinishedTypingIndicator(_textBox);
            indicator.FinishedTyping += (s, e) => _fired++;
            _textBox.Text = "a";
            Wait(1300);

            var disposed = Indicator(100, true);
            _textBox.Text = "ab";
            // Disposed before its 100 ms pass, so the pending firing never comes.
            disposed.Dispose();
            Wait(300);
            Assert.Equal(0, _fired);
        }
    }
}
