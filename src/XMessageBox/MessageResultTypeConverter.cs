using System;
using System.Windows.Forms;

namespace com.mivenia.framework.common.ui.XMessageBox
{
    /// <summary>
    /// Converts MessageResult to a caption string, a DialogResult or a ButtonText, and back from a
    /// string or a DialogResult. Any other pair goes to the base TypeConverter.
    /// </summary>
    public class MessageResultTypeConverter : System.ComponentModel.TypeConverter
    {
        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Object"></see> that represents the converted value.
        /// </returns>
        /// <param name="culture">A <see cref="T:System.Globalization.CultureInfo"></see>. If null is passed, the current culture is assumed.</param>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context. You can use this object to get additional information about the environment from which this converter is being invoked. This parameter or properties of this parameter can be null if this method is called without a format context.</param>
        /// <param name="value">The <see cref="T:System.Object"></see> to convert. </param><param name="destinationType">The <see cref="T:System.Type"></see> object that represents the type to which you want to convert this object.</param><exception cref="T:System.ArgumentNullException">The parameter destinationType is null. </exception>
        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType.IsInstanceOfType(value))
            {
                return value;
            }
            else if (value is MessageResult && destinationType == typeof(string))
            {
                // German captions are used when the culture's two-letter name contains "de", e.g.
                // de-DE or de-CH; every other language gets English. A null culture means the
                // current culture.
                return ConvertToStringInternal((MessageResult)value, (culture ?? System.Globalization.CultureInfo.CurrentCulture).TwoLetterISOLanguageName.Contains("de"));
            }
            else if (value is MessageResult && destinationType == typeof(DialogResult))
            {
                return ConvertToDialogResultInternal((MessageResult)value);
            }
            else if (value is MessageResult && destinationType == typeof(ButtonText))
            {
                return ConvertToButtonTextInternal((MessageResult)value);
            }
            // The base converter throws NotSupportedException for pairs it cannot handle.
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// If overridden, will convert an object from a string.
        /// </summary>
        /// <returns>
        /// The value's object.
        /// </returns>
        /// <param name="value">String to convert from</param>
        /// <param name="context">Type descriptor context</param>
        /// <param name="culture">Current culture info</param>
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                return ConvertFromStringInternal((string)value);
            }
            else if (value is DialogResult)
            {
                return ConvertFromDialogResultInternal((DialogResult)value);
            }

            // Other source types, including null, go to the base converter, which throws
            // NotSupportedException.
            return base.ConvertFrom(context, culture, value);
        }

        private static MessageResult ConvertFromStringInternal(string value)
        {
            // Matching ignores case in any culture, so "JA", "Ja" and "ja" all give Yes. "ok"
            // serves both languages. Empty or unknown text throws FormatException.
            switch (value.ToLowerInvariant())
            {
                case "ok":
                    return MessageResult.Ok;
                case "cancel":
                case "abbrechen":
                    return MessageResult.Cancel;
                case "yes":
                case "ja":
                    return MessageResult.Yes;
                case "no":
                case "nein":
                    return MessageResult.No;
                case "abort":
                case "beenden":
                    return MessageResult.Abort;
                case "retry":
                case "wiederholen":
                    return MessageResult.Retry;
                case "ignore":
                case "ignorieren":
                    return MessageResult.Ignore;
                default:
                    throw new FormatException("'" + value + "' is no valid MessageResult value.");
            }
        }

        /// <summary>
        /// Captions are looked up by the numeric value of ButtonText, so DeButtonCaptions and
        /// EnButtonCaptions must be ordered like ButtonText. E.g. Yes reads element
        /// (int)ButtonText.Yes from one of the arrays.
        /// </summary>
        private static string ConvertToStringInternal(MessageResult value, bool isGerman)
        {
            switch (value)
            {
                case MessageResult.Ok:
                    return isGerman ? XMessageBoxForm.DeButtonCaptions[Convert.ToInt32(ButtonText.Ok)] : XMessageBoxForm.EnButtonCaptions[Convert.ToInt32(ButtonText.Ok)];
                case MessageResult.Cancel:
                    return isGerman ? XMessageBoxForm.DeButtonCaptions[Convert.ToInt32(ButtonText.Cancel)] : XMessageBoxForm.EnButtonCaptions[Convert.ToInt32(ButtonText.Cancel)];
                case MessageResult.Yes:
                    return isGerman ? XMessageBoxForm.DeButtonCaptions[Convert.ToInt32(ButtonText.Yes)] : XMessageBoxForm.EnButtonCaptions[Convert.ToInt32(ButtonText.Yes)];
                case MessageResult.No:
                    return isGerman ? XMessageBoxForm.DeButtonCaptions[Convert.ToInt32(ButtonText.No)] : XMessageBoxForm.EnButtonCaptions[Convert.ToInt32(ButtonText.No)];
                case MessageResult.Abort:
                    return isGerman ? XMessageBoxForm.DeButtonCaptions[Convert.ToInt32(ButtonText.Abort)] : XMessageBoxForm.EnButtonCaptions[Convert.ToInt32(ButtonText.Abort)];
                case MessageResult.Retry:
                    return isGerman ? XMessageBoxForm.DeButtonCaptions[Convert.ToInt32(ButtonText.Retry)] : XMessageBoxForm.EnButtonCaptions[Convert.ToInt32(ButtonText.Retry)];
                case MessageResult.Ignore:
                    return isGerman ? XMessageBoxForm.DeButtonCaptions[Convert.ToInt32(ButtonText.Ignore)] : XMessageBoxForm.EnButtonCaptions[Convert.ToInt32(ButtonText.Ignore)];
                default:
                    throw new FormatException("The MessageResult value '" + value + "' is not supported.");
            }
        }

        /// <summary>
        /// DialogResult.None and any other value without a MessageResult throws FormatException.
        /// </summary>
        private static MessageResult ConvertFromDialogResultInternal(DialogResult value)
        {
            switch (value)
            {
                case DialogResult.OK:
                    return MessageResult.Ok;
                case DialogResult.Yes:
                    return MessageResult.Yes;
                case DialogResult.No:
                    return MessageResult.No;
                case DialogResult.Cancel:
                    return MessageResult.Cancel;
                case DialogResult.Abort:
                    return MessageResult.Abort;
                case DialogResult.Retry:
                    return MessageResult.Retry;
                case DialogResult.Ignore:
                    return MessageResult.Ignore;
                default:
                    throw new FormatException("The DialogResult value '" + value + "' is not supported.");
            }
        }

        /// <summary>
        /// This is the inverse of ConvertFromDialogResultInternal; both must list the same seven
        /// pairs for values to round-trip.
        /// </summary>
        private static DialogResult ConvertToDialogResultInternal(MessageResult value)
        {
            switch (value)
            {
                case MessageResult.Ok:
                    return DialogResult.OK;
                case MessageResult.Cancel:
                    return DialogResult.Cancel;
                case MessageResult.Yes:
                    return DialogResult.Yes;
                case MessageResult.No:
                    return DialogResult.No;
                case MessageResult.Abort:
                    return DialogResult.Abort;
                case MessageResult.Retry:
                    return DialogResult.Retry;
                case MessageResult.Ignore:
                    return DialogResult.Ignore;
                default:
                    throw new FormatException("The MessageResult value '" + value + "' is not supported.");
            }
        }

        /// <summary>
        /// Maps each MessageResult to the ButtonText of the same name. Keep it in step with
        /// ConvertToStringInternal, which uses the same pairing.
        /// </summary>
        private static ButtonText ConvertToButtonTextInternal(MessageResult value)
        {
            switch (value)
            {
                case MessageResult.Ok:
                    return ButtonText.Ok;
                case MessageResult.Cancel:
                    return ButtonText.Cancel;
                case MessageResult.Yes:
                    return ButtonText.Yes;
                case MessageResult.No:
                    return ButtonText.No;
                case MessageResult.Abort:
                    return ButtonText.Abort;
                case MessageResult.Retry:
                    return ButtonText.Retry;
                case MessageResult.Ignore:
                    return ButtonText.Ignore;
                default:
                    throw new FormatException("The MessageResult value '" + value + "' is not supported.");
            }
        }
    }
}
