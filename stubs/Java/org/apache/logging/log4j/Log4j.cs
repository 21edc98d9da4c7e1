// Stand-in for Apache log4j2 (org.apache.logging.log4j.Logger, LogManager): the messages go to NLog.
namespace org.apache.logging.log4j
{
    public interface Logger
    {
        bool isTraceEnabled();
        bool isDebugEnabled();
        void trace(string message);
        void debug(string message);
        void info(string message);
        void info(string message, global::System.Exception t);
        void warn(string message);
        void warn(string message, global::System.Exception t);
        void error(string message);
        void error(string message, global::System.Exception t);
    }

    public static class LogManager
    {
        /// <summary>
        /// A null class throws here, whereas log4j2's getLogger(Class) names the logger after the
        /// calling class.
        /// </summary>
        public static Logger getLogger(java.lang.Class clazz) => new NLogLogger(clazz.getName());

        private sealed class NLogLogger : Logger
        {
            private readonly NLog.Logger logger;

            internal NLogLogger(string name) { logger = NLog.LogManager.GetLogger(name); }

            public bool isTraceEnabled() => logger.IsTraceEnabled;
            public bool isDebugEnabled() => logger.IsDebugEnabled;
            public void trace(string message) => logger.Trace(message);
            public void debug(string message) => logger.Debug(message);
            public void info(string message) => logger.Info(message);
            public void info(string message, global::System.Exception t) => logger.Info(t, message);
            public void warn(string message) => logger.Warn(message);
            public void warn(string message, global::System.Exception t) => logger.Warn(t, message);
            public void error(string message) => logger.Error(message);
            public void error(string message, global::System.Exception t) => logger.Error(t, message);
        }
    }
}
