using System.Windows.Forms;
namespace com.mivenia.framework.common.ui.XMessageBox
{
    partial class XMessageBoxManager
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// HideSelection is off, so the selected message stays highlighted while the combo box or a
        /// button has focus.
        /// </summary>
        private TreeView _treeViewMessages;
        private ComboBox _cbReturnValue;
        private Button _btnActivateMessage;
        private Button _btnActivateAllMessages;
        private Button _btnHelp;
        private Label label1;
        /// <summary>
        /// Image 0 marks message nodes and image 1 marks topic nodes. The tree's own ImageIndex of
        /// 1 is the default for any node without its own.
        /// </summary>
        private ImageList imageList1;
        private Button btnClose;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XMessageBoxManager));
            this._treeViewMessages = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this._cbReturnValue = new System.Windows.Forms.ComboBox();
            this._btnActivateMessage = new System.Windows.Forms.Button();
            this._btnActivateAllMessages = new System.Windows.Forms.Button();
            this._btnHelp = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _treeViewMessages
            // 
            this._treeViewMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._treeViewMessages.HideSelection = false;
            this._treeViewMessages.ImageIndex = 1;
            this._treeViewMessages.ImageList = this.imageList1;
            this._treeViewMessages.Location = new System.Drawing.Point(12, 32);
            this._treeViewMessages.Name = "_treeViewMessages";
            this._treeViewMessages.SelectedImageIndex = 1;
            this._treeViewMessages.Size = new System.Drawing.Size(556, 193);
            this._treeViewMessages.TabIndex = 0;
            this._treeViewMessages.DoubleClick += new System.EventHandler(this.OnTreeViewMessagesDoubleClick);
            this._treeViewMessages.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnTreeViewMessagesAfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Dialog.png");
            this.imageList1.Images.SetKeyName(1, "Dialogs.png");
            // 
            // _cbReturnValue
            // 
            this._cbReturnValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._cbReturnValue.FormattingEnabled = true;
            this._cbReturnValue.Location = new System.Drawing.Point(12, 232);
            this._cbReturnValue.Name = "_cbReturnValue";
            this._cbReturnValue.Size = new System.Drawing.Size(91, 21);
            this._cbReturnValue.TabIndex = 1;
            this._cbReturnValue.SelectedIndexChanged += new System.EventHandler(this.OnCbReturnValueSelectedIndexChanged);
            // 
            // _btnActivateMessage
            // 
            this._btnActivateMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnActivateMessage.Location = new System.Drawing.Point(126, 231);
            this._btnActivateMessage.Name = "_btnActivateMessage";
            this._btnActivateMessage.Size = new System.Drawing.Size(155, 23);
            this._btnActivateMessage.TabIndex = 2;
            this._btnActivateMessage.Text = "Meldung wieder einblenden";
            this._btnActivateMessage.UseVisualStyleBackColor = true;
            this._btnActivateMessage.Click += new System.EventHandler(this.OnBtnActivateMessageClick);
            // 
            // _btnActivateAllMessages
            // 
            this._btnActivateAllMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnActivateAllMessages.Location = new System.Drawing.Point(288, 231);
            this._btnActivateAllMessages.Name = "_btnActivateAllMessages";
            this._btnActivateAllMessages.Size = new System.Drawing.Size(181, 23);
            this._btnActivateAllMessages.TabIndex = 3;
            this._btnActivateAllMessages.Text = "Alle Meldungen wieder einblenden";
            this._btnActivateAllMessages.UseVisualStyleBackColor = true;
            this._btnActivateAllMessages.Click += new System.EventHandler(this.OnBtnActivateAllMessagesClick);
            // 
            // _btnHelp
            // 
            this._btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnHelp.AutoSize = true;
            this._btnHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this._btnHelp.FlatAppearance.BorderSize = 0;
            this._btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnHelp.Image = ((System.Drawing.Image)(resources.GetObject("_btnHelp.Image")));
            this._btnHelp.Location = new System.Drawing.Point(547, 4);
            this._btnHelp.Name = "_btnHelp";
            this._btnHelp.Size = new System.Drawing.Size(22, 22);
            this._btnHelp.TabIndex = 47;
            this._btnHelp.TabStop = false;
            this._btnHelp.UseVisualStyleBackColor = true;
            this._btnHelp.Click += new System.EventHandler(this.OnHelpClicked);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(474, 13);
            this.label1.TabIndex = 48;
            this.label1.Text = "Doppelklick auf eine Meldung zeigt diese an und erlaubt einen anderen Standardwer" +
    "t auszuwählen";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(484, 231);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(83, 23);
            this.btnClose.TabIndex = 49;
            this.btnClose.Text = "Schließen";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.BtnCloseClick);
            // 
            // XMessageBoxManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(581, 267);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._btnHelp);
            this.Controls.Add(this._btnActivateAllMessages);
            this.Controls.Add(this._btnActivateMessage);
            this.Controls.Add(this._cbReturnValue);
            this.Controls.Add(this._treeViewMessages);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(589, 170);
            this.Name = "XMessageBoxManager";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Anzeige von Meldungen verwalten";
            this.Load += new System.EventHandler(this.OnXMessageBoxManagerLoad);
            this.ResumeLayout(false);
            this.PerformLayout();

        }



        #endregion
    }
}
