using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace com.mivenia.framework.common.ui.XMessageBox
{
    /// <summary>
    /// Entry point of the XMessageBox dialog: shows messages, holds the settings of all dialogs and
    /// remembers the answers of messages the user chose not to see again. The remembered answers
    /// live in memory for the running program.
    /// </summary>
    public static class XMessageBox
    {
        private static readonly List<MessageTopic> Messages = new List<MessageTopic>();

        static XMessageBox()
        {
            Font = SystemFonts.MessageBoxFont;
            MaxWidth = 80;
            MaxHeight = 80;
        }

        /// <summary>
        /// A remembered message: its caption (Topic), its text (Message) and what it answers.
        /// </summary>
        public class MessageTopic
        {
            public string Topic { get; internal set; }
            public string Message { get; internal set; }
            internal MessageResult Result { get; set; }
            internal MessageBoxButtons Buttons { get; set; }
            internal string IconName { get; set; }
        }

        /// <summary>
        /// The font of the message text.
        /// </summary>
        public static Font Font { get; set; }

        /// <summary>
        /// The help link of every dialog shown without one of its own.
        /// </summary>
        public static string HelpUrl { get; set; }

        /// <summary>
        /// The largest width of a dialog, in per cent of the working area.
        /// </summary>
        public static int MaxWidth { get; set; }

        /// <summary>
        /// The largest height of a dialog, in per cent of the working area.
        /// </summary>
        public static int MaxHeight { get; set; }

        public static ICollection<MessageTopic> SuppressedMessages
        {
            get { return Messages.AsReadOnly(); }
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons,
                                        MessageBoxIcon icon, bool showMessageManager, string helplink)
        {
            return XMessageBoxForm.ShowForm(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, showMessageManager, helplink);
        }

        public static XMessageBoxForm Create(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return XMessageBoxForm.Create(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// The caption of a button in the language of the installed system, as the dialog shows it.
        /// </summary>
        public static string TranslateButtonText(this ButtonText buttonText)
        {
            string[] captions = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName.Contains("de")
                                    ? XMessageBoxForm.DeButtonCaptions
                                    : XMessageBoxForm.EnButtonCaptions;
            return captions[Convert.ToInt32(buttonText)];
        }

        /// <summary>
        /// Remembers the answer of a message; an entry with the same caption and text is replaced.
        /// </summary>
        public static void SuppressMessage(string caption, string text, MessageResult result, MessageBoxButtons buttons, string iconName)
        {
            UnSuppressMessage(caption, text);
            Messages.Add(new MessageTopic { Topic = caption, Message = text, Result = result, Buttons = buttons, IconName = iconName });
        }

        public static bool GetDialogResultOfSuppressedMessage(string caption, string text, out DialogResult dialogResult)
        {
            MessageTopic message = Find(caption, text);
            dialogResult = message == null ? DialogResult.None : message.Result.ConvertTo<DialogResult>();
            return message != null;
        }

        public static void UnSuppressMessage(string topic, string message)
        {
            Messages.RemoveAll(m => m.Topic == topic && m.Message == message);
        }

        public static void UnSuppressAllMessages()
        {
            Messages.Clear();
        }

        public static void ReSuppressMessage(string topic, string message, MessageResult result)
        {
            Find(topic, message).Result = result;
        }

        public static string GetMessageText(string topic, string message)
        {
            return Find(topic, message).Message;
        }

        public static MessageBoxIcon GetMessageIcon(string topic, string message)
        {
            return (MessageBoxIcon)Enum.Parse(typeof(MessageBoxIcon), Find(topic, message).IconName);
        }

        public static MessageBoxButtons GetMessageButtons(string topic, string message)
        {
            return Find(topic, message).Buttons;
        }

        public static MessageResult GetMessageResult(string topic, string message)
        {
            return Find(topic, message).Result;
        }

        private static MessageTopic Find(string topic, string message)
        {
            return Messages.Find(m => m.Topic == topic && m.Message == message);
        }
    }
}
