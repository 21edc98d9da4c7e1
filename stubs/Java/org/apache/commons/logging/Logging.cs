// Stand-in for Apache commons-logging (org.apache.commons.logging.Log, LogFactory): the messages go to NLog.
namespace org.apache.commons.logging
{
    /// <summary>
    /// Unlike commons-logging's Log, this interface has no fatal level, no isWarnEnabled,
    /// isErrorEnabled or isFatalEnabled, and no trace or debug overload taking a throwable.
    /// </summary>
    public interface Log
    {
        bool isTraceEnabled();
        bool isDebugEnabled();
        bool isInfoEnabled();
        void trace(object message);
        void debug(object message);
        void info(object message);
        void info(object message, global::System.Exception t);
        void warn(object message);
        void warn(object message, global::System.Exception t);
        void error(object message);
        void error(object message, global::System.Exception t);
    }

    public static class LogFactory
    {
        public static Log getLog(java.lang.Class clazz) => new NLogLog(clazz.getName());

        public static Log getLog(string name) => new NLogLog(name);

        private sealed class NLogLog : Log
        {
            private readonly NLog.Logger logger;

            internal NLogLog(string name) { logger = NLog.LogManager.GetLogger(name); }

            public bool isTraceEnabled() => logger.IsTraceEnabled;
            public bool isDebugEnabled() => logger.IsDebugEnabled;
            public bool isInfoEnabled() => logger.IsInfoEnabled;
            public void trace(object message) => logger.Trace(message?.ToString());
            public void debug(object message) => logger.Debug(message?.ToString());
            public void info(object message) => logger.Info(message?.ToString());
            public void info(object message, global::System.Exception t) => logger.Info(t, message?.ToString());
            public void warn(object message) => logger.Warn(message?.ToString());
            public void warn(object message, global::System.Exception t) => logger.Warn(t, message?.ToString());
            public void error(object message) => logger.Error(message?.ToString());
            public void error(object message, global::System.Exception t) => logger.Error(t, message?.ToString());
        }
    }
}
