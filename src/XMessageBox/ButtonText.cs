/*
 * Enumerates seven button kinds, numbered 0 to 6 in declaration order.
 */
namespace com.mivenia.framework.common.ui.XMessageBox
{
    public enum ButtonText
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
