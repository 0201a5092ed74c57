/*
 * Lists seven result values, numbered 0 to 6 by declaration order.
 */
using System.ComponentModel;

namespace com.mivenia.framework.common.ui.XMessageBox
{
    /// <summary>
    /// TypeDescriptor.GetConverter returns MessageResultTypeConverter for this enum.
    /// </summary>
    [TypeConverter(typeof(MessageResultTypeConverter))]
    public enum MessageResult
    {
        Ok,
        Cancel,
        Yes,
        No,
        Abort,
        Retry,
        Ignore
    }
}
