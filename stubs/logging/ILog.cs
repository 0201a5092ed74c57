// Stand-in for the logger interface of the maker's base framework com.mivenia.framework.common.
namespace com.mivenia.framework.common.logging
{
    /// <summary>
    /// A named logger with the three levels the library writes.
    /// </summary>
    public interface ILog
    {
        void Debug(string message);

        void Info(string message);

        void Error(string message);
    }
}
