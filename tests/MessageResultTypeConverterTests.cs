/*
 * Checks the type converter found for MessageResult. It reads German and English captions in any
 * letter case, writes the caption of the culture it is given, and maps every value to and from
 * DialogResult and ButtonText.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using com.mivenia.framework.common.ui.XMessageBox;
using Xunit;

namespace com.mivenia.framework.common.ui.Tests
{
    using Assert = Xunit.Assert;

    public class MessageResultTypeConverterTests
    {
        private readonly TypeConverter _converter = TypeDescriptor.GetConverter(typeof(MessageResult));

        [Fact]
        public void ConvertsCaptionsDialogResultsAndButtonTexts()
        {
            Assert.Equal(MessageResult.Cancel, _converter.ConvertFrom("Abbrechen"));
            Assert.Equal(MessageResult.Yes, _converter.ConvertFrom("JA"));
            Assert.Equal(MessageResult.Ignore, _converter.ConvertFrom("ignore"));
            Assert.Equal("Wiederholen", _converter.ConvertTo(null, new CultureInfo("de-DE"), MessageResult.Retry, typeof(string)));
            Assert.Equal("Retry", _converter.ConvertTo(null, new CultureInfo("en-US"), MessageResult.Retry, typeof(string)));

            // Each value must come back unchanged from DialogResult, and its ButtonText must carry
            // the same name.
            foreach (MessageResult result in Enum.GetValues(typeof(MessageResult)))
            {
                var dialogResult = (DialogResult)_converter.ConvertTo(result, typeof(DialogResult));
                Assert.Equal(result.ToString(), ((ButtonText)_converter.ConvertTo(result, typeof(ButtonText))).ToString());
                Assert.Equal(result, _converter.ConvertFrom(dialogResult));
            }

            // Text that matches no caption or name fails with FormatException instead of giving a
            // default value.
            Assert.Throws<FormatException>(() => _converter.ConvertFrom("Vielleicht"));
        }
    }
}
