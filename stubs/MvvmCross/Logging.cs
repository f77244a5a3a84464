// Stand-in for MvvmCross 5.x logging (MvvmCross.Platform.Logging): the log interface a class of
// the app implements, its levels, and the Trace shorthand that hands the message to the log.
using System;

namespace MvvmCross.Platform.Logging
{
    public enum MvxLogLevel
    {
        Trace,
        Debug,
        Info,
        Warn,
        Error,
        Fatal
    }

    public interface IMvxLog
    {
        bool Log(MvxLogLevel logLevel, Func<string> messageFunc, Exception exception = null, params object[] formatParameters);
    }

    public static class MvxLogExtensions
    {
        /// <summary>Logs the message at Trace level, with its format arguments.</summary>
        public static void Trace(this IMvxLog logger, string message, params object[] args)
        {
            logger.Log(MvxLogLevel.Trace, () => message, null, args);
        }
    }
}
