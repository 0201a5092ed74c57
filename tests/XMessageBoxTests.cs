/*
 * Tests XMessageBox and XMessageBoxForm. It covers the buttons, captions and focus a dialog shows,
 * how the default button and keys pick an answer, how long text sizes the dialog, and how a hidden
 * message is remembered and answered without being shown. The user's actions on each dialog are
 * passed to Dialogs.Then, nested when they script a chain of dialogs. Each test starts with an
 * empty store of suppressed messages and no help link, because both are static.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.framework.common.ui.Tests;
using Xunit;

namespace com.mivenia.framework.common.ui.XMessageBox.Tests
{
    using Assert = Xunit.Assert;

    [Collection("Forms")]
    public class XMessageBoxTests
    {
        public XMessageBoxTests()
        {
            XMessageBox.UnSuppressAllMessages();
            XMessageBox.HelpUrl = null;
        }

        [Fact]
        public void ShowReturnsThePressedButton()
        {
            Dialogs.Then(form =>
            {
                Assert.Equal("Frage", form.Caption);
                Assert.Equal("Weiter?", form.MessageText);
                Assert.Equal(ButtonText.No.TranslateButtonText(), Dialogs.ButtonFor(form, DialogResult.No).Text);
                // Yes, the first button shown, starts with the focus.
                Assert.True(Dialogs.ButtonFor(form, DialogResult.Yes).Focused);
                // A help topic is passed, so the help button shows; the false argument keeps the
                // grey hide button hidden.
                Assert.True(Dialogs.Field<Button>(form, "_btnHelp").Visible);
                Assert.False(Dialogs.Field<Button>(form, "_btnHideThisBoxGrey").Visible);
                Dialogs.Press(form, DialogResult.No);
            });
            Assert.Equal(DialogResult.No, XMessageBox.Show(null, "Weiter?", "Frage", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, false, "frage.htm"));

            Dialogs.Then(form =>
            {
                // ShowForm takes no help topic and offers the grey hide button.
                Assert.False(Dialogs.Field<Button>(form, "_btnHelp").Visible);
                Assert.True(Dialogs.Field<Button>(form, "_btnHideThisBoxGrey").Visible);
                Dialogs.Press(form, DialogResult.Retry);
            });
            Assert.Equal(DialogResult.Retry, XMessageBoxForm.ShowForm(null, "Nochmal?", "Fehler", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1));
        }

        [Theory]
        [InlineData(MessageBoxDefaultButton.Button1, DialogResult.Yes)]
        [InlineData(MessageBoxDefaultButton.Button2, DialogResult.No)]
        public void DefaultButtonCountsFromTheLeftOfTheShownButtons(MessageBoxDefaultButton defaultButton, DialogResult expected)
        {
            // The user presses Return, which clicks the focused button.
            Dialogs.Then(form => new[] { DialogResult.Yes, DialogResult.No }.Select(r => Dialogs.ButtonFor(form, r)).Single(b => b.Focused).PerformClick());
            // The default button counts from the left among the buttons shown, so Button2 of YesNo
            // is No.
            Assert.Equal(expected, XMessageBoxForm.ShowForm(null, "Weiter?", "Default", MessageBoxButtons.YesNo, MessageBoxIcon.Question, defaultButton));
        }

        /// <summary>
        /// Escape gives No, Cancel or Abort depending on the button set, and letters pick an
        /// offered button. Return answers only where OK is offered. A key with no matching button
        /// leaves None.
        /// </summary>
        [Theory]
        [InlineData(MessageBoxButtons.YesNo, Keys.Escape, DialogResult.No)]
        [InlineData(MessageBoxButtons.YesNo, Keys.J, DialogResult.Yes)]
        [InlineData(MessageBoxButtons.YesNo, Keys.Return, DialogResult.None)]
        [InlineData(MessageBoxButtons.YesNo, Keys.A, DialogResult.None)]
        [InlineData(MessageBoxButtons.OKCancel, Keys.Return, DialogResult.OK)]
        [InlineData(MessageBoxButtons.OKCancel, Keys.A, DialogResult.Cancel)]
        [InlineData(MessageBoxButtons.OKCancel, Keys.N, DialogResult.None)]
        [InlineData(MessageBoxButtons.YesNoCancel, Keys.Escape, DialogResult.Cancel)]
        [InlineData(MessageBoxButtons.AbortRetryIgnore, Keys.Escape, DialogResult.Abort)]
        [InlineData(MessageBoxButtons.AbortRetryIgnore, Keys.A, DialogResult.Abort)]
        [InlineData(MessageBoxButtons.AbortRetryIgnore, Keys.W, DialogResult.Retry)]
        [InlineData(MessageBoxButtons.AbortRetryIgnore, Keys.I, DialogResult.Ignore)]
        [InlineData(MessageBoxButtons.AbortRetryIgnore, Keys.C, DialogResult.None)]
        public void KeysAnswerOnlyWithAnOfferedButton(MessageBoxButtons buttons, Keys key, DialogResult expected)
        {
            using (var form = XMessageBox.Create(null, "Text", "Tasten", buttons, MessageBoxIcon.None))
            {
                // Form.Show, since the dialog's own Show waits for an answer.
                ((Form)form).Show();
                // The private OnKeyDown handler gets the key as if it were typed, and the chosen
                // answer ends up in DialogResult.
                Dialogs.Invoke(form, "OnKeyDown", form, new KeyEventArgs(key));
                Assert.Equal(expected, form.DialogResult);
            }
        }

        [Fact]
        public void LongTextGrowsTheDialogUpToMaxWidth()
        {
            using (var shortText = XMessageBox.Create(null, "Kurz", "Breite", MessageBoxButtons.OK, MessageBoxIcon.None))
            {
                // MaxWidth is read when the dialog is created; with 50, the width cap asserted
                // below is half the working area.
                XMessageBox.MaxWidth = 50;
                // One line of 400 characters plus three more lines makes the dialog grow in both
                // directions.
                using (var longText = XMessageBox.Create(null, new string('W', 400) + "\n2\n3\n4", "Breite", MessageBoxButtons.OK, MessageBoxIcon.None))
                {
                    // Setting 80 after creation leaves this dialog's cap unchanged.
                    XMessageBox.MaxWidth = 80;
                    Assert.True(longText.Width > shortText.Width);
                    Assert.True(longText.Height > shortText.Height);
                    // Mono's Form does not clamp its Size to MaximumSize, as Windows does; the cap is
                    // checked where the dialog sets it.
                    var area = SystemInformation.WorkingArea;
                    // The height cap is 80 percent of the working area.
                    Assert.Equal(new Size(area.Width / 2, area.Height * 80 / 100), longText.MaximumSize);
                }
            }
        }

        [Fact]
        public void CreatedDialogHonoursTheRememberedAnswerUnlessForced()
        {
            // Remembers Retry for this caption and text, with the same buttons the dialog uses.
            XMessageBox.SuppressMessage("Gemerkt", "Text", MessageResult.Retry, MessageBoxButtons.AbortRetryIgnore, "None");
            using (var form = XMessageBox.Create(null, "Text", "Gemerkt", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.None))
            {
                // No action is queued, so Show answers from the store.
                Assert.Equal(DialogResult.Retry, form.Show());
                Dialogs.Then(open => Dialogs.Press(open, DialogResult.Ignore));
                // Passing true shows the dialog despite the stored answer, and the pressed Ignore
                // is returned.
                Assert.Equal(DialogResult.Ignore, form.Show(true));
            }
        }

        [Fact]
        public void HiddenMessageAnswersWithTheRememberedResult()
        {
            Rectangle grey = Rectangle.Empty, active = Rectangle.Empty;
            Dialogs.Then(form =>
            {
                // The grey button's bounds are taken before the hide toggle resizes the dialog.
                grey = Dialogs.Field<Button>(form, "_btnHideThisBoxGrey").Bounds;
                Dialogs.ToggleHide(form);
                active = Dialogs.Field<Button>(form, "_btnHideThisBoxActive").Bounds;
                Dialogs.Press(form, DialogResult.OK);
            });
            // With the hide toggle on, OK is stored as this message's answer.
            Assert.Equal(DialogResult.OK, XMessageBox.Show(null, "Gespeichert.", "Info", MessageBoxButtons.OKCancel, MessageBoxIcon.Information, true, null));
            // The resized dialog shows the active hide button where the user hovered the grey one.
            Assert.Equal(grey, active);

            // Nothing is queued this time, and the call returns the stored OK.
            Assert.Equal(DialogResult.OK, XMessageBox.Show(null, "Gespeichert.", "Info", MessageBoxButtons.OKCancel, MessageBoxIcon.Information, true, null));
            // The store also keeps the message's icon and button set.
            Assert.Equal(MessageBoxIcon.Information, XMessageBox.GetMessageIcon("Info", "Gespeichert."));
            Assert.Equal(MessageBoxButtons.OKCancel, XMessageBox.GetMessageButtons("Info", "Gespeichert."));
        }

        [Fact]
        public void UnusualAnswerIsRememberedOnlyAfterYesToTheFollowUpQuestion()
        {
            // In this chain, hiding and pressing No brings up a question captioned Standardwert
            // für Dialog. Answering No to it shows the same dialog again with nothing stored.
            // There, No followed by Yes to a confirmation finally stores No.
            XMessageBoxForm dialog = null;
            bool stayedOpen = false;
            Dialogs.Then(form =>
            {
                dialog = form;
                Dialogs.ToggleHide(form);
                Dialogs.Then(question =>
                {
                    Assert.Equal("Standardwert für Dialog", question.Caption);
                    Dialogs.Then(again =>
                    {
                        // True only if the reopened dialog is the first one and the store was
                        // still empty at that point.
                        stayedOpen = again == dialog && XMessageBox.SuppressedMessages.Count == 0;
                        Dialogs.Then(confirm => Dialogs.Press(confirm, DialogResult.Yes));
                        Dialogs.Press(again, DialogResult.No);
                    });
                    Dialogs.Press(question, DialogResult.No);
                });
                Dialogs.Press(form, DialogResult.No);
            });

            Assert.Equal(DialogResult.No, XMessageBox.Show(null, "Löschen?", "Frage", MessageBoxButtons.YesNo, MessageBoxIcon.Question, true, null));
            Assert.True(stayedOpen);
            Assert.Equal(MessageResult.No, XMessageBox.GetMessageResult("Frage", "Löschen?"));
        }

        [Fact]
        public void RememberedResultConvertsBackToItsDialogResult()
        {
            foreach (MessageResult result in Enum.GetValues(typeof(MessageResult)))
            {
                // Storing under the same topic and text replaces the entry, so the store ends with
                // one message.
                XMessageBox.SuppressMessage("Thema", "Text", result, MessageBoxButtons.OK, "None");
                DialogResult dialogResult;
                Assert.True(XMessageBox.GetDialogResultOfSuppressedMessage("Thema", "Text", out dialogResult));
                // The names match, except that DialogResult writes OK where MessageResult writes
                // Ok.
                Assert.Equal(result.ToString(), dialogResult.ToString().Replace("OK", "Ok"));
            }
            Assert.Equal(1, XMessageBox.SuppressedMessages.Count);
        }
    }
}
