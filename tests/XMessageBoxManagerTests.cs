/*
 * Tests the XMessageBoxManager window against the static store of suppressed messages. Each test
 * starts with three stored messages under two topics and a shown manager, whose private tree,
 * combo box and buttons are reached by field name. Selecting a message fills the combo with the
 * answers its buttons allow. Changing the combo, double-clicking a node or pressing the activate
 * buttons updates the store. Some of these changes first ask a question, and the tests answer it
 * through Dialogs.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.framework.common.ui.Tests;
using Xunit;

namespace com.mivenia.framework.common.ui.XMessageBox.Tests
{
    using Assert = Xunit.Assert;

    [Collection("Forms")]
    public sealed class XMessageBoxManagerTests : IDisposable
    {
        private readonly XMessageBoxManager _manager;
        private readonly TreeView _tree;
        private readonly ComboBox _combo;

        public XMessageBoxManagerTests()
        {
            // The store is static and shared with other tests, so it is emptied before the three
            // messages are added and emptied again in Dispose.
            XMessageBox.UnSuppressAllMessages();
            XMessageBox.SuppressMessage("Thema A", "Erste", MessageResult.Yes, MessageBoxButtons.YesNo, "Question");
            XMessageBox.SuppressMessage("Thema A", "Zweite", MessageResult.Ok, MessageBoxButtons.OKCancel, "Information");
            XMessageBox.SuppressMessage("Thema B", "Dritte", MessageResult.Retry, MessageBoxButtons.AbortRetryIgnore, "Warning");
            _manager = new XMessageBoxManager();
            _manager.Show();
            Application.DoEvents();
            // The controls are private fields found by name, so these names must match the form's
            // fields.
            _tree = Dialogs.Field<TreeView>(_manager, "_treeViewMessages");
            _combo = Dialogs.Field<ComboBox>(_manager, "_cbReturnValue");
        }

        public void Dispose()
        {
            _manager.Dispose();
            XMessageBox.UnSuppressAllMessages();
        }

        private void Select(string topic, string message)
        {
            var topicNode = _tree.Nodes.Cast<TreeNode>().Single(n => n.Text == topic);
            // A null message selects the topic node itself.
            _tree.SelectedNode = message == null ? topicNode : topicNode.Nodes.Cast<TreeNode>().Single(n => n.Text == message);
        }

        private Button Button(string name)
        {
            return Dialogs.Field<Button>(_manager, name);
        }

        [Fact]
        public void SelectingAMessageShowsItsAnswerAndTheAnswersItCanGive()
        {
            Assert.Equal(new[] { "Thema A:Erste,Zweite", "Thema B:Dritte" },
                         _tree.Nodes.Cast<TreeNode>().Select(t => t.Text + ":" + string.Join(",", t.Nodes.Cast<TreeNode>().Select(n => n.Text))));
            // With no message selected, the combo and the activate button are disabled.
            Assert.False(_combo.Enabled || Button("_btnActivateMessage").Enabled);

            Select("Thema B", "Dritte");
            Assert.Equal(ButtonText.Retry.TranslateButtonText(), _combo.Text);
            Assert.Equal(_combo.Text, _combo.SelectedItem);
            // The choices are the buttons of AbortRetryIgnore in their order, translated the same
            // way as the combo text.
            Assert.Equal(new[] { ButtonText.Abort, ButtonText.Retry, ButtonText.Ignore }.Select(b => b.TranslateButtonText()), _combo.Items.Cast<string>());
            Assert.True(_combo.Enabled && Button("_btnActivateMessage").Enabled);

            Select("Thema A", null);
            Assert.False(_combo.Enabled || Button("_btnActivateMessage").Enabled);
        }

        [Fact]
        public void ChosenAnswerIsStoredUnusualOnesOnlyAfterYes()
        {
            Select("Thema A", "Erste");
            // Index 1 is No here. Answering the follow-up question with No puts the combo back on
            // the remembered Yes and leaves the store unchanged.
            Dialogs.Then(question => Dialogs.Press(question, DialogResult.No));
            _combo.SelectedIndex = 1;
            Assert.Equal(ButtonText.Yes.TranslateButtonText(), _combo.Text);
            Assert.Equal(MessageResult.Yes, XMessageBox.GetMessageResult("Thema A", "Erste"));

            // Going back to index 0, the remembered Yes, makes the next move to index 1 a change
            // again. This time the question is answered Yes and No is stored.
            _combo.SelectedIndex = 0;
            Dialogs.Then(question => Dialogs.Press(question, DialogResult.Yes));
            _combo.SelectedIndex = 1;
            Assert.Equal(MessageResult.No, XMessageBox.GetMessageResult("Thema A", "Erste"));
        }

        [Fact]
        public void SelectingMessagesAsksNothingAndKeepsTheirAnswers()
        {
            XMessageBox.SuppressMessage("Thema B", "Vierte", MessageResult.No, MessageBoxButtons.YesNo, "Question");
            // The tree is rebuilt through its private method so that the added fourth message
            // appears in it.
            Dialogs.Invoke(_manager, "BuildMessageTree");
            Func<int> questions = Dialogs.AnswerEach(DialogResult.No);
            Select("Thema A", "Erste");
            Select("Thema B", "Vierte");

            // No question was answered, so selecting nodes opened no dialog and left both stored
            // answers as they were.
            Assert.Equal(0, questions());
            Assert.Equal(MessageResult.No, XMessageBox.GetMessageResult("Thema B", "Vierte"));
            Assert.Equal(MessageResult.Yes, XMessageBox.GetMessageResult("Thema A", "Erste"));
        }

        [Fact]
        public void DoubleClickShowsTheMessageAndStoresThePressedButton()
        {
            // Starts true, so the assert below only passes if the handler ran and found the hide
            // button hidden.
            bool hideOffered = true;
            Select("Thema B", "Dritte");
            Dialogs.Then(form =>
            {
                hideOffered = Dialogs.Field<Button>(form, "_btnHideThisBoxGrey").Visible;
                Dialogs.Press(form, DialogResult.Ignore);
            });
            // Calls the private double-click handler, which shows the selected message and stores
            // Ignore with no further question.
            Dialogs.Invoke(_manager, "OnTreeViewMessagesDoubleClick", _tree, EventArgs.Empty);

            Assert.False(hideOffered);
            Assert.Equal(MessageResult.Ignore, XMessageBox.GetMessageResult("Thema B", "Dritte"));
            Assert.Equal(ButtonText.Ignore.TranslateButtonText(), _combo.Text);

            Func<int> questions = null;
            Dialogs.Then(form =>
            {
                // This is set up inside the dialog's handler, so it answers Yes to whatever
                // follows the Abort press; exactly one question comes before Abort is stored.
                questions = Dialogs.AnswerEach(DialogResult.Yes);
                Dialogs.Press(form, DialogResult.Abort);
            });
            Dialogs.Invoke(_manager, "OnTreeViewMessagesDoubleClick", _tree, EventArgs.Empty);

            Assert.Equal(1, questions());
            Assert.Equal(MessageResult.Abort, XMessageBox.GetMessageResult("Thema B", "Dritte"));
            Assert.Equal(ButtonText.Abort.TranslateButtonText(), _combo.Text);
        }

        [Fact]
        public void ShowingMessagesAgainForgetsThemAndClosesWhenNoneIsLeft()
        {
            Select("Thema A", "Erste");
            Button("_btnActivateMessage").PerformClick();
            // Showing one message again removes it from the store, three to two, and the manager
            // stays open.
            Assert.Equal(2, XMessageBox.SuppressedMessages.Count);
            Assert.True(_manager.Visible);

            Select("Thema B", "Dritte");
            Button("_btnActivateMessage").PerformClick();
            Select("Thema A", "Zweite");
            Button("_btnActivateMessage").PerformClick();
            // Once the last message is removed, the manager closes itself.
            Assert.Equal(0, XMessageBox.SuppressedMessages.Count);
            Assert.False(_manager.Visible);
        }

        [Fact]
        public void ShowingAllAgainEscapeAndCloseEndTheManager()
        {
            // Showing all again empties the store and closes the manager.
            Button("_btnActivateAllMessages").PerformClick();
            Assert.Equal(0, XMessageBox.SuppressedMessages.Count);
            Assert.False(_manager.Visible);

            using (var manager = new XMessageBoxManager())
            {
                manager.Show();
                // Escape is passed in through the private OnKeyDown handler.
                Dialogs.Invoke(manager, "OnKeyDown", manager, new KeyEventArgs(Keys.Escape));
                Assert.False(manager.Visible);
            }
            using (var manager = new XMessageBoxManager())
            {
                manager.Show();
                Dialogs.Field<Button>(manager, "btnClose").PerformClick();
                Assert.False(manager.Visible);
            }
        }
    }
}
