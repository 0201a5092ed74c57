/*
 * Shows the messages that are currently suppressed and lets the user change or lift their stored
 * answers. The tree is rebuilt from XMessageBox.SuppressedMessages, with one root node per topic
 * and that topic's messages as child nodes. Each XMessageBox call is keyed by the pair of parent
 * text (topic) and node text (message). Selecting a message fills the combo with captions for that
 * message's buttons and shows its stored answer. Picking a different caption, or answering a
 * replayed message on double-click, stores the new answer through ReSuppressMessage, and a Cancel,
 * No or Abort answer must first be confirmed with Yes.
 */
using System;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.common.ui.XMessageBox
{
    public partial class XMessageBoxManager : Form
    {
        /// <summary>
        /// Writes the debug lines, and each handler runs inside a tracer scope taken from it.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(XMessageBoxManager));

        /// <summary>
        /// Two Load handlers end up attached: the one wired by InitializeComponent builds the tree,
        /// and the one added below sets the tool tips.
        /// </summary>
        public XMessageBoxManager()
        {
            InitializeComponent();
            // With KeyPreview on, the form sees Escape and F1 even when the tree or the combo has
            // focus.
            KeyPreview = true;
            KeyDown += OnKeyDown;
            Load += XMessageBoxManagerLoad;
        }

        private void XMessageBoxManagerLoad(object sender, EventArgs e)
        {
            ApplyToolTips();
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }

            // F1 opens help only while the help button is visible, so hiding that button also
            // turns off the key.
            if (e.KeyCode == Keys.F1 && _btnHelp.Visible)
            {
                OnHelpClicked(sender, e);
            }
        }


        private void ApplyToolTips()
        {
            // ShowAlways keeps the tips visible even while the form is not the active window. The
            // tool tip is disposed with the form's components.
            ToolTip tt = new ToolTip(components) {ShowAlways = true};
            tt.SetToolTip(_btnHelp, "Hilfe zur Verwaltung von Meldungen");
            tt.SetToolTip(btnClose, "Schließt diesen Dialog");

            tt.SetToolTip(this._cbReturnValue, "Wählen Sie hier den Rückgabewert der Meldung, "
                + Environment.NewLine +
                "der vom Programm verwendet werden soll, anstatt die Meldung anzuzeigen.");

            tt.SetToolTip(this._btnActivateAllMessages, "Hiermit werden alle aktuell ausgeblendeten "
                + Environment.NewLine +
                "Meldungen, wieder aktiviert und angezeigt.");

            tt.SetToolTip(this._btnActivateMessage, "Hiermit wird die aktuell"
                + Environment.NewLine +
                "markierte Meldung wieder aktiviert und angezeigt.");

        }

        /// <summary>
        /// BuildMessageTree selects the first topic, which is a root node. DisableButtons then
        /// leaves the combo and the single-activate button off, and only "activate all" stays
        /// enabled until a message is picked.
        /// </summary>
        private void OnXMessageBoxManagerLoad(object sender, EventArgs e)
        {
            BuildMessageTree();
            DisableButtons();
        }

        /// <summary>
        /// Only a message node, one that has a parent, is unsuppressed. With a topic selected, the
        /// handler only logs.
        /// </summary>
        private void OnBtnActivateMessageClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                TreeNode selectedNode = _treeViewMessages.SelectedNode;
                if (selectedNode.Parent != null)
                {
                    string topic = selectedNode.Parent.Text;
                    string msg = selectedNode.Text;

                    Logger.Debug("Message to unsuppress selected, Topic='" + topic + "' Message= '" + msg + "'");

                    XMessageBox.UnSuppressMessage(topic, msg);
                    // When nothing is left suppressed, the dialog closes. Otherwise the rebuilt
                    // tree selects the first topic again.
                    if (XMessageBox.SuppressedMessages.Count == 0)
                    {
                        Close();
                    }
                    else
                    {
                        BuildMessageTree();
                    }
                }
                else
                {
                    Logger.Debug("No Message to unsuppress selected: '" + selectedNode.Text + "'");
                }
            }
        }

        /// <summary>
        /// After everything is unsuppressed the tree would be empty, so the form closes right away.
        /// </summary>
        private void OnBtnActivateAllMessagesClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                XMessageBox.UnSuppressAllMessages();
                Close();
            }
        }

        /// <summary>
        /// Double-clicking a message replays it with its stored text, icon and buttons, and the
        /// answer the user clicks becomes the new stored answer. A topic node is ignored.
        /// </summary>
        private void OnTreeViewMessagesDoubleClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_treeViewMessages.SelectedNode.Parent != null)
                {
                    string topic = _treeViewMessages.SelectedNode.Parent.Text;
                    string msg = _treeViewMessages.SelectedNode.Text;

                    string messageText = XMessageBox.GetMessageText(topic, msg);
                    MessageBoxIcon messageIcon = XMessageBox.GetMessageIcon(topic, msg);
                    MessageBoxButtons messageBoxButtons = XMessageBox.GetMessageButtons(topic, msg);

                    XMessageBoxForm xmb = XMessageBox.Create(this, messageText, topic, messageBoxButtons, messageIcon);
                    // For this replay the help link is cleared and ShowMessageManager is set to
                    // false.
                    xmb.HelpUrl = string.Empty;
                    xmb.ShowMessageManager = false;
                    DialogResult dlgResult = xmb.Show(true);

                    // The DialogResult's name is parsed as a MessageResult, for example
                    // DialogResult.Retry gives "Retry" and so MessageResult.Retry.
                    MessageResult result = dlgResult.ToString().ConvertFrom<MessageResult>();
                    if (result == MessageResult.Cancel || result == MessageResult.No || result == MessageResult.Abort)
                    {
                        // A Cancel, No or Abort answer is stored only when the follow-up question
                        // is answered Yes. No or Cancel returns, and the old answer stays.
                        if (XMessageBox.Show(this, XMessageBoxForm.NachfrageUntypischerDefaultwert(topic, result),
                            "Standardwert für Dialog", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, false,
                            "hauptmas.htm#Meldungen") == DialogResult.Yes)
                        {
                            // nothing to do
                        }
                        else
                        {
                            return;
                        }
                    }

                    XMessageBox.ReSuppressMessage(topic, msg, result);

                    // The combo shows the new answer as the same translated caption that
                    // FillMessageReturnCombo put into its list.
                    ButtonText bt = result.ConvertTo<ButtonText>();
                    _cbReturnValue.Text = XMessageBox.TranslateButtonText(bt);
                }
            }
        }

        private void OnTreeViewMessagesAfterSelect(object sender, TreeViewEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                Logger.Debug("Selected Node: " + e.Node.Text);

                // A message node turns on the combo and the single-activate button. A topic node
                // turns them off through DisableButtons.
                if (e.Node.Parent != null)
                {
                    string topic = e.Node.Parent.Text;
                    string msg = e.Node.Text;

                    Logger.Debug("Message selected, Topic='" + topic + "' Message= '" + msg + "'");

                    MessageResult result = XMessageBox.GetMessageResult(topic, msg);
                    _btnActivateMessage.Enabled = true;

                    // The combo list depends on the message's button set, so each message gets
                    // only the answers it can give.
                    MessageBoxButtons mbb = XMessageBox.GetMessageButtons(topic, msg);
                    FillMessageReturnCombo(mbb);
                    // Set after the combo is refilled, so that the stored answer selects its item.
                    ButtonText bt = result.ConvertTo<ButtonText>();
                    _cbReturnValue.Text = XMessageBox.TranslateButtonText(bt);
                    _cbReturnValue.Enabled = true;

                }

                else
                {
                    Logger.Debug("Topic selected: '" + e.Node.Text + "'");
                    DisableButtons();
                }
            }
        }

        /// <summary>
        /// Clears the return value text
        /// and sets the dropdown list to be disabled.
        /// 
        /// Sets the '_btnActivateMessage.Enabled' to false.
        /// </summary>
        private void DisableButtons()
        {
            _cbReturnValue.Text = "";
            _btnActivateMessage.Enabled = false;
            _cbReturnValue.Enabled = false;
        }

        /// <summary>
        /// Stores the caption chosen in the combo as the selected message's answer, once it has
        /// been converted to a MessageResult.
        /// </summary>
        private void OnCbReturnValueSelectedIndexChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Text that is empty or one character long is skipped, and DisableButtons clears
                // the text to exactly that empty case.
                if (_cbReturnValue.Text != null && _cbReturnValue.Text.Length > 1)
                {
                    TreeNode selectedNode = _treeViewMessages.SelectedNode;
                    if (selectedNode != null && selectedNode.Parent != null)
                    {
                        string topic = selectedNode.Parent.Text;
                        string msg = selectedNode.Text;

                        Logger.Debug("Message selected to change returnvalue, Topic='" + topic + "' Message= '" + msg + "'");

                        MessageResult result = _cbReturnValue.Text.ConvertFrom<MessageResult>();
                        // Showing the stored answer, on selection or after a double-click or a
                        // refusal, is no change: nothing is asked or stored.
                        if (result == XMessageBox.GetMessageResult(topic, msg))
                        {
                            return;
                        }

                        if (result == MessageResult.Cancel || result == MessageResult.No || result == MessageResult.Abort)
                        {
                            // If the user refuses, the combo goes back to the first Yes or Ok
                            // caption in its list. With YesNoCancel that is Yes, and with OKCancel
                            // it is Ok. RetryCancel and AbortRetryIgnore lists have neither
                            // caption, so the text stays as picked, and nothing is stored.
                            if (XMessageBox.Show(this,
                                                 XMessageBoxForm.NachfrageUntypischerDefaultwert(topic, result),
                                                 "Standardwert für Dialog", MessageBoxButtons.YesNoCancel,
                                                 MessageBoxIcon.Question, false,
                                                 "hauptmas.htm#Meldungen") == DialogResult.Yes)
                            {
                                // nothing to do
                            }
                            else
                            {
                                foreach (var obj in _cbReturnValue.Items)
                                {
                                    string itemStr = (string)obj;

                                    if (itemStr == XMessageBox.TranslateButtonText(ButtonText.Yes))
                                    {
                                        _cbReturnValue.Text = itemStr;
                                        return;
                                    }

                                    if (itemStr == XMessageBox.TranslateButtonText(ButtonText.Ok))
                                    {
                                        _cbReturnValue.Text = itemStr;
                                        return;
                                    }
                                }

                                return;
                            }
                        }

                        // Any other answer, or a confirmed Cancel, No or Abort, replaces the
                        // stored answer.
                        XMessageBox.ReSuppressMessage(topic, msg, result);
                    }
                    else
                    {
                        // With no message node selected there is nothing to change, so the picked
                        // text is cleared.
                        Logger.Debug("No Message to unsuppress selected");
                        _cbReturnValue.Text = "";
                    }
                }
            }
        }


        private void OnHelpClicked(object sender, EventArgs e)
        {
            // Opens the help page for the message manager, which is the same target the F1 key
            // reaches.
            XMessageBoxForm.ShowOnlineHelp("hauptmas.htm#Meldungsmanager");
        }

        /// <summary>
        /// Scans the given nodes in order and returns the first one whose Text equals name, or null
        /// if none does. Nodes are identified only by their text, so two entries with the same text
        /// count as one.
        /// </summary>
        private static TreeNode HasNode(System.Collections.IEnumerable tnc, string name)
        {
            using (LogManager.GetTracer(Logger))
            {
                foreach (TreeNode tn in tnc)
                {
                    if (tn.Text == name)
                    {
                        return tn;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Rebuilds the answer list with one translated caption per button of the set. OK and any
        /// other button set not listed get just the Ok caption.
        /// </summary>
        private void FillMessageReturnCombo(MessageBoxButtons messageBoxButtons)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The old list is cleared first so that captions from the previously selected
                // message don't remain.
                _cbReturnValue.Items.Clear();
                switch (messageBoxButtons)
                {
                    case MessageBoxButtons.AbortRetryIgnore:
                        _cbReturnValue.Items.Add(ButtonText.Abort.TranslateButtonText());
                        _cbReturnValue.Items.Add(ButtonText.Retry.TranslateButtonText());
                        _cbReturnValue.Items.Add(ButtonText.Ignore.TranslateButtonText());
                        break;
                    case MessageBoxButtons.OKCancel:
                        _cbReturnValue.Items.Add(ButtonText.Ok.TranslateButtonText());
                        _cbReturnValue.Items.Add(ButtonText.Cancel.TranslateButtonText());
                        break;
                    case MessageBoxButtons.RetryCancel:
                        _cbReturnValue.Items.Add(ButtonText.Retry.TranslateButtonText());
                        _cbReturnValue.Items.Add(ButtonText.Cancel.TranslateButtonText());
                        break;
                    case MessageBoxButtons.YesNo:
                        _cbReturnValue.Items.Add(ButtonText.Yes.TranslateButtonText());
                        _cbReturnValue.Items.Add(ButtonText.No.TranslateButtonText());
                        break;
                    case MessageBoxButtons.YesNoCancel:
                        _cbReturnValue.Items.Add(ButtonText.Yes.TranslateButtonText());
                        _cbReturnValue.Items.Add(ButtonText.No.TranslateButtonText());
                        _cbReturnValue.Items.Add(ButtonText.Cancel.TranslateButtonText());
                        break;
                    default:
                        _cbReturnValue.Items.Add(ButtonText.Ok.TranslateButtonText());
                        break;
                }
            }
        }

        /// <summary>
        /// Adds a root node for the topic unless one with that text already exists, and gives it
        /// image 1. In the designer's image list, image 1 is keyed "Dialogs.png" and image 0 is
        /// keyed "Dialog.png".
        /// </summary>
        private void AddTopicToMessageTree(string topic)
        {
            using (LogManager.GetTracer(Logger))
            {
                TreeNode tn = HasNode(_treeViewMessages.Nodes, topic);
                if (tn == null)
                {
                    _treeViewMessages.Nodes.Add(topic);
                    // The added node is looked up again by its text so that its image indexes can
                    // be set.
                    TreeNode addedNode = HasNode(_treeViewMessages.Nodes, topic);
                    addedNode.ImageIndex = 1;
                    addedNode.SelectedImageIndex = 1;
                }
            }
        }

        /// <summary>
        /// Adds the message under its topic with image 0, unless a child with that text is already
        /// there. If the topic node is missing, nothing is added.
        /// </summary>
        private void AddMessageToMessageTree(string topic, string message)
        {
            using (LogManager.GetTracer(Logger))
            {
                TreeNode tn = HasNode(_treeViewMessages.Nodes, topic);
                if (tn == null) return;

                TreeNode tnMsg = HasNode(tn.Nodes, message);
                if (tnMsg == null)
                {
                    tn.Nodes.Add(message);
                    TreeNode addedNode = HasNode(tn.Nodes, message);
                    addedNode.ImageIndex = 0;
                    addedNode.SelectedImageIndex = 0;

                }
            }
        }

        /// <summary>
        /// Clears the tree and fills it again from the suppressed list, with several entries of one
        /// topic sharing a single root node.
        /// </summary>
        private void BuildMessageTree()
        {
            using (LogManager.GetTracer(Logger))
            {
                _treeViewMessages.Nodes.Clear();
                foreach (XMessageBox.MessageTopic mt in XMessageBox.SuppressedMessages)
                {
                    // The topic has to be added before its message, because
                    // AddMessageToMessageTree returns without adding when the topic node is not
                    // found.
                    AddTopicToMessageTree(mt.Topic);
                    AddMessageToMessageTree(mt.Topic, mt.Message);

                }
                if (_treeViewMessages.Nodes.Count > 0)
                {
                    _treeViewMessages.ExpandAll();
                    // Selecting a node in code raises AfterSelect. For this topic node that
                    // disables the combo, and the lines below then enable it and the buttons
                    // again.
                    _treeViewMessages.SelectedNode = _treeViewMessages.Nodes[0];
                    _btnActivateMessage.Enabled = true;

                    _btnActivateAllMessages.Enabled = true;
                    _cbReturnValue.Enabled = true;
                }
                else
                {
                    // An empty list leaves nothing to select, so the text is cleared and all the
                    // controls that act on a message are turned off.
                    _cbReturnValue.Text = "";
                    _btnActivateMessage.Enabled = false;
                    _cbReturnValue.Enabled = false;

                    _btnActivateAllMessages.Enabled = false;
                }
            }
        }

        private void BtnCloseClick(object sender, EventArgs e)
        {
            // Closes the form the same way the Escape key does.
            Close();
        }

    }
}
