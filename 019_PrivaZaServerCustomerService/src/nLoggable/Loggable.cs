using NLog;

namespace PrivaZa.nLoggable
{
    /// <summary>
    /// A log record handed from a component to whoever listens to it.
    /// </summary>
    public delegate void LogEvent(LogLevel level, string message);

    /// <summary>
    /// A component whose log records can be listened to.
    /// </summary>
    public interface ILoggable
    {
        event LogEvent logEvent;
    }

    /// <summary>
    /// Base of the server's components: each record goes to the component's NLog logger (named after
    /// its type) when writeLog is set, and to the listeners of logEvent when raiseEvents is set.
    /// fireLog hands a record on to the listeners, so a component can forward its children's records.
    /// </summary>
    public abstract class Loggable : ILoggable
    {
        private readonly Logger _logger;
        private readonly bool _writeLog;
        private readonly bool _raiseEvents;

        public event LogEvent logEvent;

        protected Loggable(bool writeLog, bool raiseEvents)
        {
            _logger = LogManager.GetLogger(GetType().FullName);
            _writeLog = writeLog;
            _raiseEvents = raiseEvents;
        }

        protected void fireLog(LogLevel level, string message)
        {
            LogEvent handler = logEvent;
            if (handler != null)
                handler(level, message);
        }

        protected void logDebug(string message) { log(LogLevel.Debug, message); }
        protected void logInfo(string message) { log(LogLevel.Info, message); }
        protected void logWarn(string message) { log(LogLevel.Warn, message); }
        protected void logError(string message) { log(LogLevel.Error, message); }

        private void log(LogLevel level, string message)
        {
            if (_writeLog)
                _logger.Log(level, message);
            if (_raiseEvents)
                fireLog(level, message);
        }
    }
}
