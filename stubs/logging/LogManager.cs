// Stand-in for the log manager of the maker's base framework com.mivenia.framework.common:
// writes its lines through System.Diagnostics.Trace.
using System;
using System.Diagnostics;

namespace com.mivenia.framework.common.logging
{
    public static class LogManager
    {
        public static ILog GetLogger(Type type)
        {
            return new TraceLog(type.FullName);
        }

        /// <summary>
        /// Logs the entry into the calling method now and its exit when the result is disposed,
        /// so a using block traces its own extent.
        /// </summary>
        public static IDisposable GetTracer(ILog logger)
        {
            return new Tracer(logger, new StackFrame(1).GetMethod().Name);
        }

        private class TraceLog : ILog
        {
            private readonly string _name;

            public TraceLog(string name)
            {
                _name = name;
            }

            public void Debug(string message)
            {
                Write("DEBUG", message);
            }

            public void Info(string message)
            {
                Write("INFO", message);
            }

            public void Error(string message)
            {
                Write("ERROR", message);
            }

            private void Write(string level, string message)
            {
                Trace.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + level + " " + _name + ": " + message);
            }
        }

        private class Tracer : IDisposable
        {
            private readonly ILog _logger;
            private readonly string _method;

            public Tracer(ILog logger, string method)
            {
                _logger = logger;
                _method = method;
                _logger.Debug("Enter " + _method);
            }

            public void Dispose()
            {
                _logger.Debug("Exit " + _method);
            }
        }
    }
}
