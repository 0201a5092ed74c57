#pragma warning disable 1591

namespace com.mivenia.framework.common.ui.XMessageBox
{
    partial class XMessageBoxForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // The tool tip and the icon bitmap are made in code, outside components.
                _toolTip.Dispose();
                if (_pictureBoxForIcon.Image != null)
                {
                    _pictureBoxForIcon.Image.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XMessageBoxForm));
            this._panel1 = new System.Windows.Forms.Panel();
            this._richTextBoxMessage = new System.Windows.Forms.RichTextBox();
            this._pictureBoxForIcon = new System.Windows.Forms.PictureBox();
            this._button1 = new System.Windows.Forms.Button();
            this._button2 = new System.Windows.Forms.Button();
            this._button3 = new System.Windows.Forms.Button();
            this._btnHelp = new System.Windows.Forms.Button();
            this._btnHideThisBoxActive = new System.Windows.Forms.Button();
            this._btnHideThisBoxGrey = new System.Windows.Forms.Button();
            this._panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pictureBoxForIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // _panel1
            // 
            this._panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._panel1.BackColor = System.Drawing.SystemColors.Window;
            this._panel1.Controls.Add(this._richTextBoxMessage);
            this._panel1.Controls.Add(this._pictureBoxForIcon);
            this._panel1.Location = new System.Drawing.Point(-1, -1);
            this._panel1.Name = "_panel1";
            this._panel1.Size = new System.Drawing.Size(428, 179);
            this._panel1.TabIndex = 0;
            // 
            // _richTextBoxMessage
            // 
            this._richTextBoxMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._richTextBoxMessage.BackColor = System.Drawing.SystemColors.Window;
            this._richTextBoxMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._richTextBoxMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._richTextBoxMessage.Location = new System.Drawing.Point(59, 10);
            this._richTextBoxMessage.Name = "_richTextBoxMessage";
            this._richTextBoxMessage.ReadOnly = true;
            this._richTextBoxMessage.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this._richTextBoxMessage.Size = new System.Drawing.Size(366, 166);
            this._richTextBoxMessage.TabIndex = 0;
            this._richTextBoxMessage.TabStop = false;
            this._richTextBoxMessage.Text = "MessageText";
            // 
            // _pictureBoxForIcon
            // 
            this._pictureBoxForIcon.BackColor = System.Drawing.Color.Transparent;
            this._pictureBoxForIcon.Location = new System.Drawing.Point(11, 9);
            this._pictureBoxForIcon.Name = "_pictureBoxForIcon";
            this._pictureBoxForIcon.Size = new System.Drawing.Size(32, 32);
            this._pictureBoxForIcon.TabIndex = 0;
            this._pictureBoxForIcon.TabStop = false;
            // 
            // _button1
            // 
            this._button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._button1.AutoSize = true;
            this._button1.Location = new System.Drawing.Point(174, 185);
            this._button1.MinimumSize = new System.Drawing.Size(0, 23);
            this._button1.Name = "_button1";
            this._button1.Size = new System.Drawing.Size(75, 24);
            this._button1.TabIndex = 2;
            this._button1.Text = "Nein";
            this._button1.UseVisualStyleBackColor = true;
            this._button1.Visible = false;
            // 
            // _button2
            // 
            this._button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._button2.AutoSize = true;
            this._button2.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._button2.Location = new System.Drawing.Point(257, 185);
            this._button2.MinimumSize = new System.Drawing.Size(0, 23);
            this._button2.Name = "_button2";
            this._button2.Size = new System.Drawing.Size(75, 24);
            this._button2.TabIndex = 3;
            this._button2.Text = "Ja";
            this._button2.UseVisualStyleBackColor = true;
            this._button2.Visible = false;
            // 
            // _button3
            // 
            this._button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._button3.AutoSize = true;
            this._button3.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._button3.Location = new System.Drawing.Point(340, 185);
            this._button3.MinimumSize = new System.Drawing.Size(0, 23);
            this._button3.Name = "_button3";
            this._button3.Size = new System.Drawing.Size(75, 24);
            this._button3.TabIndex = 0;
            this._button3.Text = "Abbrechen";
            this._button3.UseVisualStyleBackColor = true;
            this._button3.Visible = false;
            // 
            // _btnHelp
            // 
            this._btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnHelp.AutoSize = true;
            this._btnHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this._btnHelp.FlatAppearance.BorderSize = 0;
            this._btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnHelp.Image = ((System.Drawing.Image)(resources.GetObject("_btnHelp.Image")));
            this._btnHelp.Location = new System.Drawing.Point(10, 186);
            this._btnHelp.Name = "_btnHelp";
            this._btnHelp.Size = new System.Drawing.Size(22, 22);
            this._btnHelp.TabIndex = 46;
            this._btnHelp.TabStop = false;
            this._btnHelp.UseVisualStyleBackColor = true;
            this._btnHelp.Visible = false;
            // 
            // _btnHideThisBoxActive
            // 
            this._btnHideThisBoxActive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnHideThisBoxActive.AutoSize = true;
            this._btnHideThisBoxActive.Cursor = System.Windows.Forms.Cursors.Hand;
            this._btnHideThisBoxActive.FlatAppearance.BorderSize = 0;
            this._btnHideThisBoxActive.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnHideThisBoxActive.Image = ((System.Drawing.Image)(resources.GetObject("_btnHideThisBoxActive.Image")));
            this._btnHideThisBoxActive.Location = new System.Drawing.Point(32, 186);
            this._btnHideThisBoxActive.Name = "_btnHideThisBoxActive";
            this._btnHideThisBoxActive.Size = new System.Drawing.Size(22, 22);
            this._btnHideThisBoxActive.TabIndex = 48;
            this._btnHideThisBoxActive.TabStop = false;
            this._btnHideThisBoxActive.UseVisualStyleBackColor = true;
            this._btnHideThisBoxActive.Visible = false;
            this._btnHideThisBoxActive.MouseLeave += new System.EventHandler(this.OnBtnHideThisBoxActiveMouseLeave);
            this._btnHideThisBoxActive.Click += new System.EventHandler(this.OnBtnHideThisBoxActiveClick);
            // 
            // _btnHideThisBoxGrey
            // 
            this._btnHideThisBoxGrey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnHideThisBoxGrey.AutoSize = true;
            this._btnHideThisBoxGrey.Cursor = System.Windows.Forms.Cursors.Hand;
            this._btnHideThisBoxGrey.FlatAppearance.BorderSize = 0;
            this._btnHideThisBoxGrey.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnHideThisBoxGrey.Image = ((System.Drawing.Image)(resources.GetObject("_btnHideThisBoxGrey.Image")));
            this._btnHideThisBoxGrey.Location = new System.Drawing.Point(32, 186);
            this._btnHideThisBoxGrey.Name = "_btnHideThisBoxGrey";
            this._btnHideThisBoxGrey.Size = new System.Drawing.Size(22, 22);
            this._btnHideThisBoxGrey.TabIndex = 47;
            this._btnHideThisBoxGrey.TabStop = false;
            this._btnHideThisBoxGrey.UseVisualStyleBackColor = true;
            this._btnHideThisBoxGrey.MouseHover += new System.EventHandler(this.OnBtnHideThisBoxGreyMouseHover);
            // 
            // XMessageBoxForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 216);
            this.Controls.Add(this._btnHelp);
            this.Controls.Add(this._panel1);
            this.Controls.Add(this._button2);
            this.Controls.Add(this._button3);
            this.Controls.Add(this._button1);
            this.Controls.Add(this._btnHideThisBoxGrey);
            this.Controls.Add(this._btnHideThisBoxActive);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "XMessageBoxForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Caption";
            this.TopMost = true;
            this._panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._pictureBoxForIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel _panel1;
        private System.Windows.Forms.PictureBox _pictureBoxForIcon;
        private System.Windows.Forms.Button _button1;
        private System.Windows.Forms.Button _button2;
        private System.Windows.Forms.Button _button3;
        private System.Windows.Forms.RichTextBox _richTextBoxMessage;
        private System.Windows.Forms.Button _btnHelp;
        private System.Windows.Forms.Button _btnHideThisBoxGrey;
        private System.Windows.Forms.Button _btnHideThisBoxActive;
    }
}

#pragma warning restore 1591
