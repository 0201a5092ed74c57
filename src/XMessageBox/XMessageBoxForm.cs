/*
 * Shows a modal message box with up to three German or English answer buttons, an optional icon, a
 * help button and a toggle that lets the user hide this message and keep the chosen answer for
 * later calls. The static ShowForm and Create methods set up a new form in a fixed order: font and
 * texts, then InitializeButtons, SetDialogIcon, ResizeDialog and SetDialogStartPosition, because
 * the size calculation reads the minimum width and text box width set by the earlier steps.
 * InitializeButtons fills the three buttons from the right and records the button count and
 * default button, which OnMessageBoxShown and the key handlers read later. When the hide toggle is
 * on, the Closing handler may ask for confirmation and cancel the close, and the Closed handler
 * passes the result to XMessageBox.SuppressMessage. ShowForm and Show first ask
 * XMessageBox.GetDialogResultOfSuppressedMessage and skip the dialog when it returns a stored
 * result.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace com.mivenia.framework.common.ui.XMessageBox
{
    /// <summary>
    ///     XMessageBoxForm dialog.
    /// </summary>
    public partial class XMessageBoxForm : Form
    {
        #region constances

        /// <summary>
        /// Left edge for the hide buttons when no help link is set. This is the help button's own
        /// spot, so the hide button moves into the gap the hidden help button leaves.
        /// </summary>
        private const int LeftPositionBtnHelp = 10;
        /// <summary>
        /// Left edge for the hide buttons when the help button is visible, which puts them just
        /// right of it (help at 10 plus its 22-pixel width).
        /// </summary>
        private const int LeftPositionBtnHideThisBox = 32;

        /// <summary>
        /// TranslateButtonText indexes these by the numeric value of a ButtonText, so the order of
        /// entries must match that enumeration, and both arrays must keep the same length and
        /// order.
        /// </summary>
        public static readonly string[] EnButtonCaptions = new[] { "Ok", "Cancel", "Yes", "No", "Abort", "Retry", "Ignore" };
        public static readonly string[] DeButtonCaptions = new[] { "Ok", "Abbrechen", "Ja", "Nein", "Beenden", "Wiederholen", "Ignorieren" };

        #endregion


        #region Members

        /// <summary>
        /// True when the installed UI language's two-letter code contains "de"; it makes
        /// TranslateButtonText use the German captions.
        /// </summary>
        private readonly bool _isGermanSystem;
        /// <summary>
        /// Set by InitializeButtons and read by OnMessageBoxShown to pick the button that gets
        /// focus.
        /// </summary>
        private MessageBoxDefaultButton _defaultButton;
        /// <summary>
        /// Number of answer buttons in use, 1 to 3 after InitializeButtons; it stays 0 on a form
        /// that never went through InitializeButtons.
        /// </summary>
        private int _countButtons;
        private string _helpUrl;
        /// <summary>
        /// Owner used by Show. Only Create assigns it; ShowForm passes its owner straight to
        /// ShowDialog.
        /// </summary>
        private IWin32Window _msgBoxOwner;
        /// <summary>
        /// Flipped by the active hide button. When true, closing asks for confirmation on negative
        /// answers and records the result as suppressed.
        /// </summary>
        private bool _hideThis;
        /// <summary>
        /// Stored so the suppression record can include the button set that was offered.
        /// </summary>
        private MessageBoxButtons _availableButtons;
        private string _nameMessageBoxIcon;
        /// <summary>
        /// Lower bound for the dialog width, computed from the button widths in InitializeButtons
        /// and applied in ResizeDialog.
        /// </summary>
        private int _minWidth;
        private bool _showMessageManager = true;
        /// <summary>
        /// Created in code rather than through components, so Dispose releases it explicitly.
        /// </summary>
        private readonly ToolTip _toolTip = new ToolTip();

        #endregion


        #region Properties

        public string Caption
        {
            get { return Text; }
            set { Text = value; }
        }

        public string MessageText
        {
            get { return _richTextBoxMessage.Text; }
            set { _richTextBoxMessage.Text = value; }
        }

        /// <summary>
        /// Setting the form's Font also passes down to child controls that have no font of their
        /// own. The three answer buttons are therefore set back to the system message box font, and
        /// only the message text keeps the given font.
        /// </summary>
        public Font MessageFont
        {
            get { return _richTextBoxMessage.Font; }
            set
            {
                _richTextBoxMessage.Font = value;
                Font = value;
                _button1.Font = SystemFonts.MessageBoxFont;
                _button2.Font = SystemFonts.MessageBoxFont;
                _button3.Font = SystemFonts.MessageBoxFont;
            }
        }

        /// <summary>
        /// A non-empty value shows the help button and places both hide buttons right of it. Null
        /// or empty hides the help button and moves the hide buttons onto its spot at 10.
        /// </summary>
        public string HelpUrl
        {
            get { return _helpUrl; }
            set
            {
                _helpUrl = value;
                if (!string.IsNullOrEmpty(_helpUrl))
                {
                    _btnHelp.Visible = true;
                    _btnHideThisBoxGrey.Left = LeftPositionBtnHideThisBox;
                    _btnHideThisBoxActive.Left = LeftPositionBtnHideThisBox;
                    return;
                }

                _btnHelp.Visible = false;
                _btnHideThisBoxGrey.Left = LeftPositionBtnHelp;
                _btnHideThisBoxActive.Left = LeftPositionBtnHelp;
            }
        }

        /// <summary>
        /// Only the grey hide button is shown or hidden here; the active one stays hidden until the
        /// grey one is hovered.
        /// </summary>
        public bool ShowMessageManager
        {
            get { return _showMessageManager; }
            set
            {
                _showMessageManager = value;
                _btnHideThisBoxGrey.Visible = value;
            }
        }

        public IWin32Window MsgBoxOwner
        {
            get { return _msgBoxOwner; }
            set { _msgBoxOwner = value; }
        }

        public MessageBoxButtons AvailableButtons
        {
            get { return _availableButtons; }
            set { _availableButtons = value; }
        }

        /// <summary>
        /// Holds the MessageBoxIcon name written by SetDialogIcon, which is passed along when a
        /// result is suppressed.
        /// </summary>
        public string NameMessageBoxIcon
        {
            get { return _nameMessageBoxIcon; }
            set { _nameMessageBoxIcon = value; }
        }

        #endregion

        
        #region Constructor
        
        /// <summary>
        /// The handlers are wired after InitializeComponent because the controls they use exist
        /// only after it. Closing runs before Closed, so the confirmation in
        /// OnXMessageBoxFormClosing can still cancel the close before OnXMessageBoxFormClosed
        /// stores the result.
        /// </summary>
        public XMessageBoxForm()
        {
            InitializeComponent();

            _isGermanSystem = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName.Contains("de");
            _richTextBoxMessage.LinkClicked += OnMessageBoxLinkClicked;
            Shown += OnMessageBoxShown;
            KeyDown += OnKeyDown;
            _btnHelp.Click += OnHelpClicked;
            Closing += OnXMessageBoxFormClosing;
            Closed += OnXMessageBoxFormClosed;


            // ShowAlways lets the tips appear even while this form is not the active window.
            _toolTip.ShowAlways = true;
            _toolTip.SetToolTip(_btnHideThisBoxActive, "Diese Meldung nicht mehr anzeigen und stattdessen" + Environment.NewLine + "die gewählte Dialogantwort in Zukunft automatisch wählen.");

            ApplyTooltips();

            
        }

        #endregion



        #region Private Functions

        /// <summary>
        /// Sets the help button's tip. It is called again after every RemoveAll so that tip is not
        /// lost.
        /// </summary>
        private void ApplyTooltips()
        {
            _toolTip.SetToolTip(_btnHelp, "Hilfe zur aktuellen Meldung");
        }

        /// <summary>
        /// Returns null for null or empty input, which ResizeDialog replaces with a single empty
        /// line. It splits on '\n' only, so "a\nb" gives two lines and "a\n" also gives two, the
        /// second one empty; a '\r' before each break stays in the line text.
        /// </summary>
        private static string[] SplitMessage(string message)
        {
            if (String.IsNullOrEmpty(message))
            {
                return null;
            }


            return message.Split('\n');
        }

        #endregion


        #region Public Functions

        /// <summary>
        /// Chooses the German or English table by the system language and indexes it with the
        /// enum's numeric value. A value outside the tables' range throws IndexOutOfRangeException.
        /// </summary>
        public string TranslateButtonText(ButtonText buttonTextIndex)
        {
            if (!this._isGermanSystem)
            {
                return EnButtonCaptions[Convert.ToInt32(buttonTextIndex)];
            }
            else
            {
                return DeButtonCaptions[Convert.ToInt32(buttonTextIndex)];
            }
        }

       

        #endregion

        /// <summary>
        /// Dialog Position: Bei Null Fenster mittig zum Screen unter dem Mauszeiger, bei Owner immer Mittig zum Owner Fenster
        /// </summary>
        /// <param name="xMessageBoxForm"></param>
        /// <param name="owner"></param>
        private static void SetDialogStartPosition(Form xMessageBoxForm, IWin32Window owner)
        {
            // With an owner, the designer's CenterParent start position is kept.
            if (owner != null)
            {
                return;
            }

            // Without an owner, the form is centered on the screen under the cursor. For a screen
            // at Left 1920 and Width 1920 and a 400-pixel-wide form, Left = 1920 + 960 - 200 =
            // 2680. Manual is needed so that Left and Top are used.
            Screen screen = Screen.FromPoint(Cursor.Position);
            xMessageBoxForm.StartPosition = FormStartPosition.Manual;
            xMessageBoxForm.Left = screen.Bounds.Left + (screen.Bounds.Width / 2) - (xMessageBoxForm.Width / 2);
            xMessageBoxForm.Top = screen.Bounds.Top + (screen.Bounds.Height / 2) - (xMessageBoxForm.Height / 2);
        }


        /// <summary>
        /// Resize des Textfeldes je nach Widh der Dialogbox anpassen
        /// </summary>
        /// <param name="xMessageBoxForm"></param>
        private static void ResizeDialog(XMessageBoxForm xMessageBoxForm, string text)
        {
            // Caps the dialog at a percentage of the working area given by XMessageBox.MaxWidth
            // and MaxHeight; a 1600-pixel-wide working area with MaxWidth 50 gives 800. The Size
            // set at the end is clamped to this maximum.
            xMessageBoxForm.MaximumSize = new Size(Convert.ToInt32((SystemInformation.WorkingArea.Width * XMessageBox.MaxWidth) / 100), Convert.ToInt32((SystemInformation.WorkingArea.Height * XMessageBox.MaxHeight) / 100));

            int textWidth = 0;

            float englishLetterHeight;
            // Null or empty text is measured as one empty line, which gives the single-line
            // height.
            string[] splittedMessage = SplitMessage(text) ?? new[] { string.Empty };


            // Each line is measured with the maximum form width as its wrap limit, so a longer
            // line reports at most that width; textWidth ends as the widest line.
            using (Graphics graphics = xMessageBoxForm.CreateGraphics())
            {
                //get height einer Textzeile
                SizeF letter = graphics.MeasureString(" ", xMessageBoxForm.MessageFont);
                // The height of a blank in the message font serves as the line height for the
                // height calculation.
                englishLetterHeight = letter.Height;

                foreach (string messageText in splittedMessage)
                {
                    Size messageSize = graphics.MeasureString(messageText, xMessageBoxForm.MessageFont, xMessageBoxForm.MaximumSize.Width).ToSize(); 

                    if (messageSize.Width > textWidth)
                    {
                        textWidth = messageSize.Width;
                    }

                }
            }

            // Adds the form's chrome, the part of the form width not used by the text box, to the
            // text width. With textWidth 300, form width 430 and text box width 366 the result is
            // 364. SetDialogIcon has already widened the text box when there is no icon, so the
            // chrome is then 32 smaller. The final Size also adds the scroll bar width.
            int newWidth = textWidth + xMessageBoxForm.Width - xMessageBoxForm._richTextBoxMessage.Width;

            // The width never drops below _minWidth from InitializeButtons, which keeps the
            // buttons from being squeezed; this is why ResizeDialog must run after it.
            if (newWidth < xMessageBoxForm._minWidth)
            {
                newWidth = xMessageBoxForm._minWidth;
            }

            int newHeight;
            // One line height per line, plus two spare lines for a single line or one spare line
            // otherwise. With a 15-pixel line, one line gives 45 and three lines give 60, before
            // the non-text part of the form height is added. Only '\n' lines are counted, not
            // wrapped ones; text beyond the height is reached through the text box's vertical
            // scroll bar.
            if (splittedMessage.Length < 2)
            {
                newHeight = Convert.ToInt32(englishLetterHeight * (splittedMessage.Length + 2)) + xMessageBoxForm.Height - xMessageBoxForm._richTextBoxMessage.Height;
            }
            else
            {
                newHeight = Convert.ToInt32(englishLetterHeight * (splittedMessage.Length + 1)) + xMessageBoxForm.Height - xMessageBoxForm._richTextBoxMessage.Height;
            }


            // Größe der Messagebox
            xMessageBoxForm.Size = new Size(newWidth + SystemInformation.VerticalScrollBarWidth, newHeight);
        }

       


        /// <summary>
        /// Records the icon name, then maps the icon to a system icon bitmap. Information, Warning,
        /// Error and Stop share values with Asterisk, Exclamation and Hand, so they fall into the
        /// same cases.
        /// </summary>
        private static void SetDialogIcon(XMessageBoxForm xMessageBoxForm, MessageBoxIcon icon)
        {
            xMessageBoxForm.NameMessageBoxIcon = icon.ToString();

            switch (icon)
            {
                case MessageBoxIcon.Asterisk:
                    // ToBitmap makes a new bitmap, and Dispose frees the one left in the picture
                    // box.
                    xMessageBoxForm._pictureBoxForIcon.Image = SystemIcons.Information.ToBitmap();
                    break;

                case MessageBoxIcon.Exclamation:
                    xMessageBoxForm._pictureBoxForIcon.Image = SystemIcons.Warning.ToBitmap();
                    break;

                case MessageBoxIcon.Hand:
                    xMessageBoxForm._pictureBoxForIcon.Image = SystemIcons.Error.ToBitmap();
                    break;

                case MessageBoxIcon.Question:
                    xMessageBoxForm._pictureBoxForIcon.Image = SystemIcons.Question.ToBitmap();
                    break;

                // Any other value, such as None, hides the 32-pixel picture box and moves the text
                // box left by that width while widening it by the same amount, so its right edge
                // stays put. This must run before ResizeDialog, which derives the chrome from the
                // text box width.
                default:
                    xMessageBoxForm._pictureBoxForIcon.Visible = false;
                    xMessageBoxForm._richTextBoxMessage.Left -= xMessageBoxForm._pictureBoxForIcon.Width;
                    xMessageBoxForm._richTextBoxMessage.Width += xMessageBoxForm._pictureBoxForIcon.Width;
                    break;
            }
        }

        /// <summary>
        /// Fills the buttons from the right: one answer uses _button3, two use _button2 and
        /// _button3, three use all of them. _minWidth is the widths of the used buttons plus twice
        /// _button1's width as margin; with the designer's 75-pixel buttons that is 225, 300 or
        /// 375. Values not listed get the OK layout.
        /// </summary>
        private static void InitializeButtons(XMessageBoxForm xMessageBoxForm, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            xMessageBoxForm.AvailableButtons = buttons;

            switch (buttons)
            {
                case MessageBoxButtons.AbortRetryIgnore:
                    xMessageBoxForm._countButtons = 3;

                    xMessageBoxForm._button1.Visible = true;
                    xMessageBoxForm._button1.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Abort);
                    xMessageBoxForm._button1.DialogResult = DialogResult.Abort;

                    xMessageBoxForm._button2.Visible = true;
                    xMessageBoxForm._button2.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Retry);
                    xMessageBoxForm._button2.DialogResult = DialogResult.Retry;

                    xMessageBoxForm._button3.Visible = true;
                    xMessageBoxForm._button3.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Ignore);
                    xMessageBoxForm._button3.DialogResult = DialogResult.Ignore;

                    // This set has no Cancel answer, so the close box is removed and no
                    // CancelButton is set; Escape is then handled only in OnKeyDown, where it
                    // gives Abort.
                    xMessageBoxForm.ControlBox = false;

                    xMessageBoxForm._minWidth = xMessageBoxForm._button1.Width + xMessageBoxForm._button2.Width + xMessageBoxForm._button3.Width + (2 * xMessageBoxForm._button1.Width);
                    break;

                case MessageBoxButtons.OK:
                default:
                    xMessageBoxForm._countButtons = 1;

                    xMessageBoxForm._button3.Visible = true;
                    xMessageBoxForm._button3.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Ok);
                    xMessageBoxForm._button3.DialogResult = DialogResult.OK;

                    // Escape clicks this button, which closes the form with its OK result.
                    xMessageBoxForm.CancelButton = xMessageBoxForm._button3;

                    xMessageBoxForm._minWidth = xMessageBoxForm._button1.Width + (2 * xMessageBoxForm._button1.Width);
                    break;

                case MessageBoxButtons.OKCancel:
                    xMessageBoxForm._countButtons = 2;

                    xMessageBoxForm._button2.Visible = true;
                    xMessageBoxForm._button2.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Ok);
                    xMessageBoxForm._button2.DialogResult = DialogResult.OK;

                    xMessageBoxForm._button3.Visible = true;
                    xMessageBoxForm._button3.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Cancel);
                    xMessageBoxForm._button3.DialogResult = DialogResult.Cancel;

                    xMessageBoxForm.CancelButton = xMessageBoxForm._button3;

                    xMessageBoxForm._minWidth = xMessageBoxForm._button1.Width + xMessageBoxForm._button2.Width + (2 * xMessageBoxForm._button1.Width);
                    break;

                case MessageBoxButtons.RetryCancel:
                    xMessageBoxForm._countButtons = 2;

                    xMessageBoxForm._button2.Visible = true;
                    xMessageBoxForm._button2.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Retry);
                    xMessageBoxForm._button2.DialogResult = DialogResult.Retry;

                    xMessageBoxForm._button3.Visible = true;
                    xMessageBoxForm._button3.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Cancel);
                    xMessageBoxForm._button3.DialogResult = DialogResult.Cancel;

                    xMessageBoxForm.CancelButton = xMessageBoxForm._button3;

                    xMessageBoxForm._minWidth = xMessageBoxForm._button1.Width + xMessageBoxForm._button2.Width + (2 * xMessageBoxForm._button1.Width);
                    break;

                case MessageBoxButtons.YesNo:
                    xMessageBoxForm._countButtons = 2;

                    xMessageBoxForm._button2.Visible = true;
                    xMessageBoxForm._button2.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Yes);
                    xMessageBoxForm._button2.DialogResult = DialogResult.Yes;

                    xMessageBoxForm._button3.Visible = true;
                    xMessageBoxForm._button3.Text = xMessageBoxForm.TranslateButtonText(ButtonText.No);
                    xMessageBoxForm._button3.DialogResult = DialogResult.No;

                    // As with Abort/Retry/Ignore, there is no Cancel answer, so the close box is
                    // removed; OnKeyDown maps Escape to No.
                    xMessageBoxForm.ControlBox = false;

                    xMessageBoxForm._minWidth = xMessageBoxForm._button1.Width + xMessageBoxForm._button2.Width + (2 * xMessageBoxForm._button1.Width);
                    break;

                case MessageBoxButtons.YesNoCancel:
                    xMessageBoxForm._countButtons = 3;

                    xMessageBoxForm._button1.Visible = true;
                    xMessageBoxForm._button1.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Yes);
                    xMessageBoxForm._button1.DialogResult = DialogResult.Yes;

                    xMessageBoxForm._button2.Visible = true;
                    xMessageBoxForm._button2.Text = xMessageBoxForm.TranslateButtonText(ButtonText.No);
                    xMessageBoxForm._button2.DialogResult = DialogResult.No;

                    xMessageBoxForm._button3.Visible = true;
                    xMessageBoxForm._button3.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Cancel);
                    xMessageBoxForm._button3.DialogResult = DialogResult.Cancel;

                    xMessageBoxForm.CancelButton = xMessageBoxForm._button3;
                    xMessageBoxForm._minWidth = xMessageBoxForm._button1.Width + xMessageBoxForm._button2.Width + xMessageBoxForm._button3.Width + (2 * xMessageBoxForm._button1.Width);
                    break;
            }

            // Only stored here; focus is applied in OnMessageBoxShown once the form is visible.
            xMessageBoxForm._defaultButton = defaultButton;
        }


        /// <summary>
        /// If the user chose to hide this message, the chosen result is stored for future calls.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnXMessageBoxFormClosed(object sender, EventArgs e)
        {
            if (!_hideThis)
            {
                return;
            }
            
            // DialogResult None is recorded as No, and a value outside the listed ones throws.
            MessageResult result;
            switch (DialogResult)
            {
                case DialogResult.None: result = MessageResult.No; break;
                case DialogResult.OK: result = MessageResult.Ok; break;
                case DialogResult.Cancel: result = MessageResult.Cancel; break;
                case DialogResult.Abort: result = MessageResult.Abort; break;
                case DialogResult.Retry: result = MessageResult.Retry; break;
                case DialogResult.Ignore: result = MessageResult.Ignore; break;
                case DialogResult.Yes: result = MessageResult.Yes; break;
                case DialogResult.No: result = MessageResult.No; break;
                default: throw new ArgumentOutOfRangeException();
            }
            // This runs only after OnXMessageBoxFormClosing let the close go ahead, so the stored
            // result is the one that closed the dialog.
            XMessageBox.SuppressMessage(Caption, MessageText, result, AvailableButtons, NameMessageBoxIcon);
        }


        private void OnXMessageBoxFormClosing(object sender, CancelEventArgs e)
        {
            if (!_hideThis)
            {
                return;
            }

            // Same mapping as in OnXMessageBoxFormClosed; the two must stay in step.
            MessageResult result;
            switch (DialogResult)
            {
                case DialogResult.None: result = MessageResult.No; break;
                case DialogResult.OK: result = MessageResult.Ok; break;
                case DialogResult.Cancel: result = MessageResult.Cancel; break;
                case DialogResult.Abort: result = MessageResult.Abort; break;
                case DialogResult.Retry: result = MessageResult.Retry; break;
                case DialogResult.Ignore: result = MessageResult.Ignore; break;
                case DialogResult.Yes: result = MessageResult.Yes; break;
                case DialogResult.No: result = MessageResult.No; break;
                default: throw new ArgumentOutOfRangeException();
            }

            // For Cancel, No or Abort as the stored answer, a nested Yes/No/Cancel box asks for
            // confirmation. Any answer but Yes cancels the close, which leaves this dialog open
            // with the hide toggle still on. Other answers close without asking.
            switch (result)
            {
                case MessageResult.Cancel:
                case MessageResult.No:
                case MessageResult.Abort:
                    if (XMessageBox.Show(this, NachfrageUntypischerDefaultwert(Caption, result),
                                         "Standardwert für Dialog",
                                         MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question,
                                         false, "hauptmas.htm#Meldungen") != DialogResult.Yes)
                    {
                        e.Cancel = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Converts the result to a ButtonText by its name, so each MessageResult name that reaches
        /// this method must also exist in ButtonText. The translated button text and the caption
        /// are then placed into the German question.
        /// </summary>
        public static string NachfrageUntypischerDefaultwert(string caption, MessageResult result)
        {
            ButtonText resultText = Converter.ConvertFrom<ButtonText>(result.ToString());
            string buttonText = XMessageBox.TranslateButtonText(resultText);
            string question = "Sie haben als Standardwert für die gewählte Abfragemeldung " + Environment.NewLine
                + "   \"" + caption + "\"" + Environment.NewLine
                + buttonText + " gewälht." + Environment.NewLine + Environment.NewLine +
                "Das kann dazu führen, dass eine Aktion der Anwendung an der betreffenden Programmstelle" + Environment.NewLine
                + "komplett entfernt wird. Bitte beachten Sie die Hilfe für Beispiele." + Environment.NewLine + Environment.NewLine
                + "Möchten Sie mit der getroffenen Auswahl fortfahren?";
            return question;
        }

        /// <summary>
        /// Link aus der RichTextBox zu einer URL mit Standardbrowser öffnen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private static void OnMessageBoxLinkClicked(object sender, LinkClickedEventArgs e)
        {
            // The wait cursor is reset in finally, even if Process.Start throws for the link text.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                Process.Start(e.LinkText);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    

        

        /// <summary> Sets focus to the default button </summary>
        private void OnMessageBoxShown(object sender, EventArgs e)
        {
            int indexOfDefaultButton;

            // Maps the default button to 1 to 3; unknown values count as 1.
            switch (_defaultButton)
            {
                case MessageBoxDefaultButton.Button1:
                    indexOfDefaultButton = 1;
                    break;

                case MessageBoxDefaultButton.Button2:
                    indexOfDefaultButton = 2;
                    break;

                case MessageBoxDefaultButton.Button3:
                    indexOfDefaultButton = 3;
                    break;

                default:
                    indexOfDefaultButton = 1;
                    break;
            }

            // Clamps to the number of buttons in use, so Button3 on a two-button box becomes 2.
            if (indexOfDefaultButton > _countButtons)
            {
                indexOfDefaultButton = _countButtons;
            }

            // The buttons in use are filled from the right, so Button1 of two buttons is _button2
            // and the only button is _button3.
            indexOfDefaultButton += 3 - _countButtons;

            Button buttonToFocus;
            // Examples: YesNo with Button1 gives 1 + 1 = 2 and focuses _button2 (Yes); OK with
            // Button2 is clamped to 1, then 1 + 2 = 3 and focuses _button3. A form with
            // _countButtons 0 is clamped to 0 and also lands on 3.
            switch (indexOfDefaultButton)
            {
                case 3:
                    buttonToFocus = _button3;
                    break;

                case 2:
                    buttonToFocus = _button2;
                    break;

                default:
                    buttonToFocus = _button1;
                    break;
            }

            buttonToFocus.Focus();
        }


        /// <summary>
        /// Handle key pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see keys before the focused control. F1 opens help when the
            // help button is visible, and the checks below still run afterwards.
            if (e.KeyCode == Keys.F1 && _btnHelp.Visible)
            {
                OnHelpClicked(sender, e);
            }

            // Order matters where keys repeat. Escape means Cancel if a Cancel button exists, else
            // No, else Abort; A means Cancel before Abort. Each check needs a visible, enabled
            // button with that result, so a key does nothing in a box that lacks it.
            if (HandleKeys(DialogResult.OK, new[] {Keys.O, Keys.Return}, e))
            {
                return;
            }

            if (HandleKeys(DialogResult.Cancel, new[] {Keys.A, Keys.C, Keys.Escape}, e))
            {
                return;
            }

            if (HandleKeys(DialogResult.Yes, new[] {Keys.J, Keys.Y}, e))
            {
                return;
            }

            if (HandleKeys(DialogResult.No, new[] {Keys.N, Keys.Escape}, e))
            {
                return;
            }

            if (HandleKeys(DialogResult.Abort, new[] {Keys.B, Keys.A, Keys.Escape}, e))
            {
                return;
            }

            if (HandleKeys(DialogResult.Retry, new[] {Keys.W, Keys.R}, e))
            {
                return;
            }

            HandleKeys(DialogResult.Ignore, new[] {Keys.I}, e);
        }

        /// <summary>
        /// Close Message Window
        /// </summary>
        /// <param name="dialogResult"></param>
        /// <param name="keys"></param>
        /// <param name="e"></param>
        private bool HandleKeys(DialogResult dialogResult, Keys[] keys, KeyEventArgs e)
        {
            // Returns true only when the result is offered and the pressed key is in the list. It
            // then sets DialogResult and closes the form, which goes through the Closing and
            // Closed handlers.
            if (!IsEventAllowed(dialogResult))
            {
                return false;
            }

            foreach (Keys key in keys)
            {
                if (e.KeyCode != key)
                {
                    continue;
                }

                DialogResult = dialogResult;
                Close();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Ermittelt, ob ein sichtbarer und aktiver Button das angegebene Ergebnis liefert
        /// </summary>
        /// <param name="checkEvent"></param>
        /// <returns></returns>
        private bool IsEventAllowed(DialogResult checkEvent)
        {
            // Hidden or disabled buttons don't count, so the designer's OK result on the hidden
            // _button2 and _button3 allows nothing until InitializeButtons shows them.
            if (_button1.Visible && _button1.Enabled && _button1.DialogResult == checkEvent)
            {
                return true;
            }

            if (_button2.Visible && _button2.Enabled && _button2.DialogResult == checkEvent)
            {
                return true;
            }

            if (_button3.Visible && _button3.Enabled && _button3.DialogResult == checkEvent)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Load Help
        /// </summary>
        /// <param name="topic"></param>
        public static void ShowOnlineHelp(string topic)
        {
            // Looks for mivenia.chm in the directory of the executing assembly's first module,
            // then in its parent directory. If neither has the file, nothing is shown.
            string startupPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);

            if (string.IsNullOrEmpty(startupPath))
            {
                return;
            }

            string miveniaHelpFile = Path.Combine(startupPath, "mivenia.chm");
            if (!File.Exists(miveniaHelpFile))
            {
                DirectoryInfo parentDir = Directory.GetParent(startupPath);
                miveniaHelpFile = Path.Combine(parentDir.FullName, "mivenia.chm");
            }

            if (File.Exists(miveniaHelpFile))
            {
                // Opens the help file at the given topic, with no owner window.
                Help.ShowHelp(null, miveniaHelpFile, default(HelpNavigator), topic);
            }
        }

        /// <summary>
        /// Hilfe zur aktuellen Meldung anzeigen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnHelpClicked(object sender, EventArgs e)
        {
            // The wait cursor is reset in finally, even if opening help throws.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ShowOnlineHelp(_helpUrl);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void OnBtnHideThisBoxGreyMouseHover(object sender, EventArgs e)
        {
            // The active button was hidden while ResizeDialog moved the anchored controls, so it
            // is put on the grey button's spot before it shows.
            _btnHideThisBoxActive.Location = _btnHideThisBoxGrey.Location;
            // After the swap, the active button's MouseLeave handler decides when the grey one
            // comes back.
            _btnHideThisBoxGrey.Visible = false;
            _btnHideThisBoxActive.Visible = true;
        }

        private void OnBtnHideThisBoxActiveMouseLeave(object sender, EventArgs e)
        {
            // Once the toggle is on, the active button stays visible as a mark of the choice; only
            // while the toggle is off does leaving swap back to grey.
            if (!_hideThis)
            {
                _btnHideThisBoxGrey.Visible = true;
                _btnHideThisBoxActive.Visible = false;
            }
        }

        private void OnBtnHideThisBoxActiveClick(object sender, EventArgs e)
        {
            // Each click flips the choice, and the active button's tip then describes what the
            // next click will do.
            _hideThis = !_hideThis;

            if (!_hideThis)
            {
                // RemoveAll also clears the help tip, so ApplyTooltips runs before the hide button
                // gets its new text.
                _toolTip.RemoveAll();
                ApplyTooltips();
                _toolTip.SetToolTip(_btnHideThisBoxActive, "Diese Meldung nicht mehr anzeigen und stattdessen" + Environment.NewLine + "die gewählte Dialogantwort in Zukunft automatisch wählen.");
                return;
            }

            _toolTip.RemoveAll();
            ApplyTooltips();
            _toolTip.SetToolTip(_btnHideThisBoxActive, "Der Dialog wird ausgeblendet - hier klicken, um " + Environment.NewLine + "den Dialog doch anzeigen zu lassen.");
        }

        #region Factory-alike Methods

        public static DialogResult ShowForm(IWin32Window owner,
                                    string text,
                                    string caption,
                                    MessageBoxButtons buttons,
                                    MessageBoxIcon icon,
                                    MessageBoxDefaultButton defaultButton)
        {
            // Uses the message manager and an empty help link, which makes the full overload fall
            // back to XMessageBox.HelpUrl.
            return ShowForm(owner, text, caption, buttons, icon, defaultButton, true,string.Empty);
            
        }

        public static DialogResult ShowForm(IWin32Window owner, string text, string caption, MessageBoxButtons buttons,
                                            MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, bool showMessageManager, string helplink)
        {
            DialogResult suppressedResult;
            // A message that is already suppressed returns its stored result without building a
            // form.
            if (XMessageBox.GetDialogResultOfSuppressedMessage(caption, text, out suppressedResult))
            {
                return suppressedResult;
            }

            XMessageBoxForm xMessageBoxForm = new XMessageBoxForm();

            // Set this values before the Showing of the box
            xMessageBoxForm.ShowInTaskbar = false;
            // The font must be set before ResizeDialog, which measures the text with it.
            xMessageBoxForm.MessageFont = XMessageBox.Font;
            xMessageBoxForm.Caption = caption;
            xMessageBoxForm.MessageText = text;
            xMessageBoxForm.HelpUrl = string.IsNullOrEmpty(helplink) ? XMessageBox.HelpUrl : helplink;
            xMessageBoxForm.ShowMessageManager = showMessageManager;

            // Initialisierung der Buttons, Icon und Dialoggrösse
            InitializeButtons(xMessageBoxForm, buttons, defaultButton);
            SetDialogIcon(xMessageBoxForm, icon);
            ResizeDialog(xMessageBoxForm, text);
            // Runs last because centering on the screen uses the final width and height.
            SetDialogStartPosition(xMessageBoxForm, owner);

            // A modal form is not disposed when it closes, so it is disposed here.
            using (xMessageBoxForm)
            {
                return xMessageBoxForm.ShowDialog(owner);
            }
        }

        /// <summary>
        /// Shows a form built by Create; passing true skips the suppression lookup. The form is not
        /// disposed here, so the caller that created it must dispose it.
        /// </summary>
        public DialogResult Show(bool ignoreSuppression)
        {
            DialogResult result;
            if (!ignoreSuppression && XMessageBox.GetDialogResultOfSuppressedMessage(Caption, MessageText, out result))
            {
                return result;
            }

            return ShowDialog(_msgBoxOwner);
        }

        public DialogResult Show()
        {
            return this.Show(false);
        }

        /// <summary>
        /// Same setup as ShowForm, but without the suppression lookup and without setting
        /// ShowMessageManager. It stores the owner for Show and returns the form unshown for the
        /// caller to show and dispose.
        /// </summary>
        public static XMessageBoxForm Create(IWin32Window owner,
                                    string text,
                                    string caption,
                                    MessageBoxButtons buttons,
                                    MessageBoxIcon icon,
                                    MessageBoxDefaultButton defaultButton)
        {
            XMessageBoxForm xMessageBoxForm = new XMessageBoxForm();
            
            // Set this values before the Showing of the box
            xMessageBoxForm.ShowInTaskbar = false;
            xMessageBoxForm.MsgBoxOwner = owner;
            xMessageBoxForm.MessageFont = XMessageBox.Font;
            xMessageBoxForm.Caption = caption;
            xMessageBoxForm.MessageText = text;
            xMessageBoxForm.HelpUrl = XMessageBox.HelpUrl;

            // Initialisierung der Buttons, Icon und Dialoggrösse
            InitializeButtons(xMessageBoxForm, buttons, defaultButton);
            SetDialogIcon(xMessageBoxForm, icon);
            ResizeDialog(xMessageBoxForm, text);
            SetDialogStartPosition(xMessageBoxForm, owner);

            return xMessageBoxForm;
        }
        #endregion
    }
}
