using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.mivenia.framework.common.ui.XMessageBox;

namespace com.mivenia.framework.common.ui.Tests
{
    /// <summary>
    /// Answers modal dialogs from a timer started before they open, as a user would.
    /// </summary>
    internal static class Dialogs
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        public static XMessageBoxForm Open
        {
            get { return Application.OpenForms.OfType<XMessageBoxForm>().LastOrDefault(); }
        }

        /// <summary>
        /// Runs the step on the newest open dialog once; each step has a timer of its own, since a
        /// timer does not tick again while its own step waits in a nested dialog.
        /// </summary>
        public static void Then(Action<XMessageBoxForm> step)
        {
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                timer.Dispose();
                try
                {
                    step(Open);
                }
                catch (Exception)
                {
                    // A failed step closes the dialogs, so that the test fails instead of waiting.
                    foreach (var form in Application.OpenForms.OfType<XMessageBoxForm>().ToList())
                    {
                        form.Dispose();
                    }
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Answers each dialog that opens from now on, one step each, until a step finds none
        /// open. The returned call waits for that step and gives the number answered.
        /// </summary>
        public static Func<int> AnswerEach(DialogResult result)
        {
            int answered = 0;
            bool ended = false;
            Action<XMessageBoxForm> step = null;
            step = form =>
            {
                ended = form == null || !form.Visible;
                if (!ended)
                {
                    answered++;
                    Then(step);
                    Press(form, result);
                }
            };
            Then(step);
            return () =>
            {
                while (!ended)
                {
                    Application.DoEvents();
                }
                return answered;
            };
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Private).GetValue(owner);
        }

        public static void Invoke(object owner, string name, params object[] args)
        {
            owner.GetType().GetMethod(name, Private, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(owner, args);
        }

        public static Button ButtonFor(XMessageBoxForm form, DialogResult result)
        {
            return new[] { "_button1", "_button2", "_button3" }.Select(n => Field<Button>(form, n))
                .Single(b => b.Visible && b.DialogResult == result);
        }

        public static void Press(XMessageBoxForm form, DialogResult result)
        {
            ButtonFor(form, result).PerformClick();
        }

        /// <summary>
        /// The user hovers the grey hide button, which shows the active one, and clicks it.
        /// </summary>
        public static void ToggleHide(XMessageBoxForm form)
        {
            Invoke(form, "OnBtnHideThisBoxGreyMouseHover", form, EventArgs.Empty);
            Field<Button>(form, "_btnHideThisBoxActive").PerformClick();
        }
    }
}
