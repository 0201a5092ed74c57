// Stand-in for the assertions of the maker's base framework com.mivenia.framework.common.
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.common
{
    public static class Assert
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(Assert));

        /// <summary>
        /// Reports a null value through the log and does not throw; callers go on with their own
        /// null check.
        /// </summary>
        public static void AssertNotNull(object value, string message)
        {
            if (value == null)
            {
                Logger.Error("Assertion failed: " + message);
            }
        }
    }
}
