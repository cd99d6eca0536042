/*
 * Provides loggers that write one line per entry to standard error and decide what is enabled from
 * a single level read once from configuration. GetLogger makes a new named instance on each call.
 * The static LogError methods go through one shared logger named "SpeechExec" and check
 * IsErrorEnabled before writing. The instance write methods do not check the level themselves,
 * except Fatal, so callers ask the Is…Enabled properties first.
 */
using System;
using System.Configuration;
using Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement;

namespace Zentevik.GALNENIA.SpeechExec.Internal.Logging
{
    public interface ILog
    {
        bool IsDebugEnabled { get; }
        bool IsInfoEnabled { get; }
        bool IsWarnEnabled { get; }
        bool IsErrorEnabled { get; }
        bool IsUsageLogEnabled { get; }

        void Debug(string message);
        void Info(string message);
        void Warn(string message);
        void Error(string message);
        void Fatal(string message);
        void UsageLog(string message);
    }

    /// <summary>
    /// Writes entries to standard error, one line each: level, logger name, message. The level comes
    /// from the appSettings key LogLevel of the program's configuration file (Off, Error, Warn,
    /// Info, Debug; Info when absent) and turns on itself and the levels before it.
    /// </summary>
    public class Logger : ILog
    {
        private enum LogLevel { Off, Error, Warn, Info, Debug }

        /// <summary>
        /// Read once, when the class is first used; later changes to the configuration file have no
        /// effect in this process.
        /// </summary>
        private static readonly LogLevel _level = ReadLevel();
        private static readonly ILog _programLogger = new Logger("SpeechExec");
        private readonly string _name;

        private Logger(string name)
        {
            _name = name;
        }

        public static ILog GetLogger(string name)
        {
            return new Logger(name);
        }

        /// <summary>
        /// An error entry of the program-wide logger.
        /// </summary>
        public static void LogError(string message)
        {
            if (_programLogger.IsErrorEnabled)
                _programLogger.Error(message);
        }

        public static void LogError(Exception exception)
        {
            // ExceptionManager.ExceptionString turns the exception into text, which is then logged
            // like any other error message.
            LogError(ExceptionManager.ExceptionString(exception));
        }

        public bool IsDebugEnabled { get { return _level >= LogLevel.Debug; } }
        public bool IsInfoEnabled { get { return _level >= LogLevel.Info; } }
        public bool IsWarnEnabled { get { return _level >= LogLevel.Warn; } }
        public bool IsErrorEnabled { get { return _level >= LogLevel.Error; } }
        /// <summary>
        /// Usage entries follow the Info level.
        /// </summary>
        public bool IsUsageLogEnabled { get { return _level >= LogLevel.Info; } }

        public void Debug(string message) { Write("DEBUG", message); }
        public void Info(string message) { Write("INFO", message); }
        public void Warn(string message) { Write("WARN", message); }
        public void Error(string message) { Write("ERROR", message); }
        public void UsageLog(string message) { Write("USAGE", message); }

        public void Fatal(string message)
        {
            // Fatal writes at every level except Off.
            if (_level != LogLevel.Off)
                Write("FATAL", message);
        }

        private void Write(string level, string message)
        {
            Console.Error.WriteLine(level + " " + _name + " " + message);
        }

        private static LogLevel ReadLevel()
        {
            LogLevel level;
            string configured = ConfigurationManager.AppSettings["LogLevel"];
            // Parsed case-insensitively, so "debug" works; an absent key, a null value or unknown
            // text falls back to Info.
            return Enum.TryParse(configured, true, out level) ? level : LogLevel.Info;
        }
    }
}
