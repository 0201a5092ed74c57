using System;
using System.Windows.Forms;

namespace com.mivenia.framework.common.ui
{
    /// <summary>
    /// Raises FinishedTyping once the text has stayed unchanged for FinieshedTypingTimeout
    /// milliseconds, provided Active is true.
    /// </summary>
    public class FinishedTypingIndicator : IDisposable
    {
        public event EventHandler FinishedTyping;
        private Timer _delayedTextChangedTimer;
        private readonly Control _textbox;
        private bool _enabled;
        public FinishedTypingIndicator(Control textbox, int timeOut)
        {
            FinieshedTypingTimeout = timeOut;
            _textbox = textbox;

            // Use the timer setup trick to make the TypingDone event not fire too much.
            textbox.TextChanged += TextboxTextChanged;
            _enabled = false;
            Active = false;

        }
        /// <summary>
        /// 1*1000 gives a default pause of 1000 ms.
        /// </summary>
        public FinishedTypingIndicator(Control textbox, bool activate) :
            this(textbox, 1*1000)
        {
            Active = activate;
        }

        public FinishedTypingIndicator(Control textbox) :
            this(textbox, 1 * 1000)
        {
            Active = false;
        }

        public int FinieshedTypingTimeout { get; set; }

        public bool Active { get; set; }

        public void Dispose()
        {
            _textbox.TextChanged -= TextboxTextChanged;
            if (_delayedTextChangedTimer != null)
            {
                _enabled = false;
                _delayedTextChangedTimer.Stop();
                _delayedTextChangedTimer.Dispose();
            }
        }
        private void TextboxTextChanged(object sender, EventArgs e)
        {
            _enabled = true;
            // Every change restarts the countdown, so only the last change in a burst of typing is
            // timed.
            InitializeDelayedTextChangedEvent();
        }
        private void HandleFinishedTyping(object sender, EventArgs e)
        {
            // There may be other timers out there, that we're not interested in
            var theTimer = sender as Timer;
            if (theTimer == null)
                return;
            theTimer.Stop();

            // This timer event is fired on the UI thread. No worries.
            OnFinishedTyping();
            _enabled = false;
        }
        private void InitializeDelayedTextChangedEvent()
        {
            if (_delayedTextChangedTimer != null)
            {
                _delayedTextChangedTimer.Stop();
            }
            // A new timer is made when none exists or the timeout has changed since, and the old one
            // is disposed; otherwise the existing one is restarted.
            if (_delayedTextChangedTimer == null || _delayedTextChangedTimer.Interval != FinieshedTypingTimeout)
            {
                if (_delayedTextChangedTimer != null)
                {
                    _delayedTextChangedTimer.Dispose();
                }
                _delayedTextChangedTimer = new Timer();
                _delayedTextChangedTimer.Tick += HandleFinishedTyping;
                _delayedTextChangedTimer.Interval = FinieshedTypingTimeout;
            }
            _delayedTextChangedTimer.Start();
        }

        private void OnFinishedTyping()
        {
            // Fires only if text changed since the last firing and Active is set; while inactive
            // the pause passes silently.
            if (FinishedTyping != null && _enabled && Active)
            {
                _enabled = false;
                FinishedTyping(this, EventArgs.Empty);
            }
        }
    }
}
