/*
 * Tests Suspender on a shown form holding a panel with a label, a button, and a text box that is
 * disabled from the start. ShowSandTimerAndSuspend and Suspend disable the enabled controls and
 * hold the layout. FreezeControls only holds the layout. Repeated requests return the running
 * session until EndSuspension or Dispose ends it.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace com.mivenia.framework.common.ui.Tests
{
    using Assert = Xunit.Assert;

    [Collection("Forms")]
    public sealed class SuspenderTests : System.IDisposable
    {
        private readonly Form _form = new Form { Width = 300, Height = 300 };
        private readonly Panel _panel = new Panel { Width = 200, Height = 200 };
        private readonly Label _label = new Label { Width = 10, Height = 10 };
        private readonly Button _button = new Button();
        /// <summary>
        /// Starts disabled, so the tests can see that ending a session leaves it disabled.
        /// </summary>
        private readonly TextBox _disabled = new TextBox { Enabled = false };

        public SuspenderTests()
        {
            _panel.Controls.Add(_label);
            _form.Controls.AddRange(new Control[] { _panel, _button, _disabled });
            _form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            // Ends any session a failed test left open before the form is disposed.
            Suspender.EndSuspension();
            _form.Dispose();
        }

        [Fact]
        public void SandTimerDisablesEnabledControlsUntilTheEnd()
        {
            var suspender = Suspender.ShowSandTimerAndSuspend(_form);
            Assert.True(Application.UseWaitCursor);
            Assert.False(_panel.Enabled || _button.Enabled);
            Assert.Same(suspender, Suspender.ShowSandTimerAndSuspend(_form));
            Assert.Same(suspender, Suspender.Suspend(_form));

            Suspender.EndSuspension();
            Assert.False(Application.UseWaitCursor);
            Assert.True(_panel.Enabled && _button.Enabled);
            Assert.False(_disabled.Enabled);
        }

        [Fact]
        public void SuspendHoldsTheLayoutAndRemovedControlsComeBackAtOnce()
        {
            var suspender = Suspender.Suspend(_form);
            Assert.False(_button.Enabled);
            // A removed control is enabled again at once, while the others wait for the session to
            // end.
            suspender.RemoveControl(_button);
            Assert.True(_button.Enabled);

            _label.Dock = DockStyle.Fill;
            // Layout is suspended, so docking has not yet resized the 10 by 10 label.
            Assert.Equal(new Size(10, 10), _label.Size);

            suspender.Dispose();
            // Ending the session performs the held layout, so the label now fills the panel's
            // client area.
            Assert.Equal(_panel.ClientSize, _label.Size);
            Assert.True(_panel.Enabled);
        }

        [Fact]
        public void FreezeControlsHoldsTheLayoutWithoutDisabling()
        {
            var suspender = Suspender.FreezeControls(_form);
            // A nested request reuses the session, which still resumes the layout at its end.
            Assert.Same(suspender, Suspender.Suspend(_form));
            Assert.True(_button.Enabled && _panel.Enabled);
            _label.Dock = DockStyle.Fill;
            Assert.Equal(new Size(10, 10), _label.Size);

            Suspender.EndSuspension();
            Assert.Equal(_panel.ClientSize, _label.Size);
        }
    }
}
