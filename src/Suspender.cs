/*
 * Puts a WinForms form into a busy state during a long operation: it can show a wait cursor,
 * disable every enabled control in the form's tree and suspend layout, and undoes all of this in
 * Dispose. One static session is shared, so the factories create it on first call and return the
 * same instance afterwards. The constructor walks the control tree once, recording enabled
 * controls and all controls. FreezeLayout then suspends the visible ones that have handles.
 * Dispose, called directly or through EndSuspension, re-enables the recorded controls, resumes
 * layout, restores the cursor and clears the shared session.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.common.ui
{
    public class Suspender : IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof (Suspender));
        private bool _layoutIsSuspended;
        /// <summary>
        /// Controls that were enabled when the session began. Dispose sets each to enabled whether
        /// or not it was disabled, and RemoveControl takes one out early.
        /// </summary>
        private readonly List<Control> _enabledControlsOfForm = new List<Control>();
        private readonly List<Control> _allControlsOfForm = new List<Control>();
        private readonly List<Control> _suspendedControls = new List<Control>();
        private readonly Cursor _cursorBefore;

        private Suspender(Form form, bool sandtimer, bool disable)
        {
            Application.UseWaitCursor = sandtimer;
            if (sandtimer)
            {
                _cursorBefore = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
            }

            foreach (Control c in form.Controls)
            {
                CollectControls(c, disable);
            }
            // Refresh repaints at once, so the disabled look shows even if the UI thread then
            // stays busy.
            foreach (Control c in _allControlsOfForm)
            {
                c.Refresh();
            }
        }

        /// <summary>
        /// Null when no session is active. Dispose clears it, so a later factory call walks the
        /// tree again.
        /// </summary>
        private static Suspender _currentSuspender;

        /// <summary>
        /// This factory never suspends layout. If a session exists, the form argument is ignored
        /// and that session is returned unchanged.
        /// </summary>
        public static Suspender ShowSandTimerAndSuspend(Form form)
        {
            if (_currentSuspender == null)
            {
                _currentSuspender = new Suspender(form, true, true);
            }
            else
            {
                Logger.Info("Suspender already in use");
            }

            return _currentSuspender;
        }

        /// <summary>
        /// Neither disables controls nor sets a wait cursor; only layout is frozen. An existing
        /// session keeps the settings it was created with.
        /// </summary>
        public static Suspender FreezeControls(Form form)
        {
            if (_currentSuspender == null)
            {
                _currentSuspender = new Suspender(form, false, false);
            }

            _currentSuspender.FreezeLayout();
            return _currentSuspender;
        }

        public static Suspender Suspend(Form form)
        {
            if (_currentSuspender == null)
            {
                _currentSuspender = new Suspender(form, false, true);
            }

            _currentSuspender.FreezeLayout();
            return _currentSuspender;
        }

        public static void EndSuspension()
        {
            if (_currentSuspender == null) return;
            _currentSuspender.Dispose();
            _currentSuspender = null;
        }

        /// <summary>
        /// The control is re-enabled now and dropped, so Dispose does not touch it again. A control
        /// not recorded as enabled is ignored.
        /// </summary>
        public void RemoveControl(Control c)
        {
            if (!_enabledControlsOfForm.Contains(c)) return;
            _enabledControlsOfForm.Remove(c);
            EnableControl(c, true);
        }

        private void EnableForm()
        {
            using (LogManager.GetTracer(Logger))
            {
                foreach (Control c in _enabledControlsOfForm)
                {
                    EnableControl(c, true);
                }
            }
        }

        private delegate void EnableControlDelegate(Control c, bool b);

        /// <summary>
        /// Off the UI thread, the change is queued with BeginInvoke and this method returns before
        /// it is applied. The queued call re-enters this method on the control's thread.
        /// </summary>
        private static void EnableControl(Control c, bool b)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (c.InvokeRequired)
                {
                    c.BeginInvoke(new EnableControlDelegate(EnableControl), c, b);
                }
                else
                    c.Enabled = b;
            }
        }

        /// <summary>
        /// A control is recorded before its children. Children of a disabled parent are still
        /// visited and recorded if they are enabled themselves.
        /// </summary>
        private void CollectControls(Control c, bool disable)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (c.Enabled)
                {
                    _enabledControlsOfForm.Add(c);
                    if (disable)
                    {
                        EnableControl(c, false);
                    }
                }
                _allControlsOfForm.Add(c);
                foreach (Control child in c.Controls)
                {
                    CollectControls(child, disable);
                }
            }
        }

        internal void FreezeLayout()
        {
            // A session reused by a second Suspend or FreezeControls is not suspended again, since
            // Dispose resumes each control once.
            if (_layoutIsSuspended) return;
            _layoutIsSuspended = true;
            foreach (Control c in _allControlsOfForm)
            {
                // Only visible controls with a handle get SuspendLayout. Dispose resumes exactly
                // these, even if they were hidden during the session.
                if (c.Visible && c.IsHandleCreated)
                {
                    c.SuspendLayout();
                    _suspendedControls.Add(c);
                }
            }
        }

        public void Dispose()
        {
            using (LogManager.GetTracer(Logger))
            {
                EnableForm();
                if (_layoutIsSuspended)
                {
                    foreach (Control c in _suspendedControls)
                    {
                        c.ResumeLayout();
                    }
                }
                _allControlsOfForm.Clear();
                _suspendedControls.Clear();
                _enabledControlsOfForm.Clear();
                _layoutIsSuspended = false;
                // Clearing the static here also covers a session ended by a using block rather
                // than EndSuspension.
                _currentSuspender = null;
                // The cursor is restored only when a wait cursor was set; otherwise none was saved.
                if (_cursorBefore != null)
                {
                    Cursor.Current = _cursorBefore;
                }
                Application.UseWaitCursor = false;
            }
        }
    }
}
