/*
 * Static logging facade for this assembly, backed by a logger named after the assembly. The static
 * constructor builds a startup banner from the entry assembly's name, its version and the OS
 * version. Info, error and debug writes first call innerLogStartupInfo, which writes that banner
 * once, gated by the shared StartupTimeLogFlag. Warning, usage and publish calls skip the banner.
 * When the module logger is missing or error logging is disabled, the error methods fall back to
 * Logger.LogError.
 */
using System;
using Zentevik.GALNENIA.SpeechExec.Internal.Logging;
using Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement;
using System.Reflection;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Internal.SELogging;

namespace Zentevik.GALNENIA.SpeechExec
{
    internal class Trace
    {
        private static ILog ModuleLogger = null;
        private static string m_sStartupInfo = "";
        
        /// <summary>
        /// Any exception while building the banner is swallowed, and m_sStartupInfo then stays an
        /// empty string.
        /// </summary>
        static Trace()
        {
            Assembly assembly = typeof(Trace).Assembly;
            AssemblyName assemblyName = assembly.GetName();

            ModuleLogger = Logger.GetLogger(assemblyName.Name);

            // log startup info
            try
            {
                // write info about the assemblies
                Assembly entryAssembly = System.Reflection.Assembly.GetEntryAssembly();
                // GetEntryAssembly returns null when the process was started from unmanaged code,
                // and the banner is then left empty.
                if (entryAssembly != null)
                {
                    AssemblyName entryAssemblyName = entryAssembly.GetName();
                    // The version shown is the assembly version from AssemblyName.
                    m_sStartupInfo = "\n*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-\n" +
                          "Entry assembly: " + entryAssemblyName.Name + "\n" +
                          "File version  : " + entryAssemblyName.Version.ToString() + "\n" +
                          "OS            : " + System.Environment.OSVersion + "\n" +
                          "*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-\n";
                }

               
            }
            catch { }
        }

        /// <summary>
        /// Writes nothing unless info level is enabled. When it is, the banner may be written
        /// first.
        /// </summary>
        internal static void Log(string message)
        {
            if (ModuleLogger != null && ModuleLogger.IsInfoEnabled)
            {
                innerLogStartupInfo();
                innerLogInfo(message);
            }
        }

        /// <summary>
        /// This method log first info entry, which contains info about the assemblies.
        /// Once exuted all consecutive calls till to trace module reset will be omitted.
        /// </summary>
        private static void innerLogStartupInfo()
        {
            

            // check if this module is inialized for logging
            if (StartupTimeLogFlag.AssemblyInfoHasBeenLogged)
            {
                // This info has already been logged in this particular session
                return;
            }

            // set it to log this information only once
            StartupTimeLogFlag.AssemblyInfoHasBeenLogged = true;

            // write the startup message
            if (ModuleLogger != null)
            {
                // The flag is set before this write, so the banner is not retried if the write
                // fails.
                ModuleLogger.Fatal(m_sStartupInfo);
            }
        }

       
        /// <summary>
        /// This method does not check IsInfoEnabled, so callers must check it first.
        /// </summary>
        private static void innerLogInfo(string message)
        {
            if (ModuleLogger != null)
                ModuleLogger.Info(message);
        }

        /// <summary>
        /// Usage entries depend only on IsUsageLogEnabled and never trigger the banner.
        /// </summary>
        internal static void LogUsage(string message)
        {
            if (ModuleLogger != null && ModuleLogger.IsUsageLogEnabled)
            {
                ModuleLogger.UsageLog(message);
            }
        }

        /// <summary>
        /// This method calls ModuleLogger.IsInfoEnabled property. This can be used to avoid unecessary string construction 
        /// before calling Trace.Log method
        /// </summary>
        /// <returns></returns>
        internal static bool IsLogEnabled()
        {
            if (ModuleLogger == null || (ModuleLogger.IsInfoEnabled == false))
                return false;
            return true;
        }

        #region Warning methods

        /// <summary>
        /// Warnings do not trigger the startup banner.
        /// </summary>
        internal static void LogWarning(string message)
        {
            if (ModuleLogger != null && ModuleLogger.IsWarnEnabled)
            {
                ModuleLogger.Warn(message);
            }
        }
        #endregion
      
        #region Error methods
        /// <summary>
        /// Writes two error entries, the message and then the formatted exception. The fallback
        /// receives only the message, not the exception.
        /// </summary>
        internal static void LogError(string message,Exception exception)
        {
            if (ModuleLogger != null && ModuleLogger.IsErrorEnabled)
            {
                innerLogStartupInfo();
                ModuleLogger.Error(message);
                ModuleLogger.Error(ExceptionManager.ExceptionString(exception));
            }
            else
                Logger.LogError(message);

            
        }

        internal static void LogError(string message)
        {
            if (ModuleLogger != null && ModuleLogger.IsErrorEnabled)
            {
                innerLogStartupInfo();
                ModuleLogger.Error(message);
            }
            else
                Logger.LogError(message);
        }

        internal static bool IsLogErrorEnabled()
        {
            if (ModuleLogger == null || (ModuleLogger.IsErrorEnabled == false))
                return false;
            return true;
        }

        #region LogError(Exception ex)

        /// <summary>
        /// Unlike the overload above, the fallback here receives the exception itself.
        /// </summary>
        internal static void LogError(Exception ex)
        {
            if (ModuleLogger != null && ModuleLogger.IsErrorEnabled)
            {
                innerLogStartupInfo();
                ModuleLogger.Error(ExceptionManager.ExceptionString(ex));
            }
            else
                Logger.LogError(ex);
        }

        #endregion
        #endregion

        #region Function enter / return / Debug methods

        /// <summary>
        /// Writes "Class.Function(args)". For example, LogEnter("A", "B", "{0}", 5) writes
        /// "A.B(5)". A format that does not match args throws inside the try, so that entry is
        /// silently dropped.
        /// </summary>
        internal static void LogEnter(string ClassName, string functionName, string argumentFormat, params object[] args)
        {
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();
                try
                {
                    ModuleLogger.Debug(ClassName + "." + functionName + "(" + string.Format(argumentFormat, args) + ")");
                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// No formatting is done, so the entry always ends with empty parentheses.
        /// </summary>
        internal static void LogEnter(string ClassName, string functionName)
        {
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();
                ModuleLogger.Debug(ClassName + "." + functionName + "()");
            }
        }


        /// <summary>
        /// Produces text in the same shape as LogEnter, so enter and return entries read alike in
        /// the log.
        /// </summary>
        internal static void LogReturn(string ClassName, string functionName, string argumentFormat, params object[] args)
        {
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();
                try
                {
                    ModuleLogger.Debug(ClassName + "." + functionName + "(" + string.Format(argumentFormat, args) + ")");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// With no args, the format is written as it is, so braces in a plain message cannot throw.
        /// With args, there is no try/catch, so a format error reaches the caller.
        /// </summary>
        internal static void LogDebug(string format, params object[] args)
        {
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();
                if (args.Length > 0)
                {
                    ModuleLogger.Debug(string.Format(format, args));
                }
                else
                {
                    ModuleLogger.Debug(format);
                }
            }
        }

        /// <summary>
        /// Writes the formatted exception at debug level, after the banner if it has not been
        /// written yet.
        /// </summary>
        internal static void LogDebug(Exception ex)
        {
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();
                ModuleLogger.Debug(ExceptionManager.ExceptionString(ex));
            }
        }
        #endregion

        /// <summary>
        /// Logs the exception. IT is still disputed if this code should be here 
        /// or should be replaces by purely calling ExceptionManager.Publish(). For now just go this way
        /// </summary>
        /// <param name="exception"></param>
        internal static void PublishException(Exception exception)
        {
            // Hands the exception straight to ExceptionManager, without checking the module logger
            // or writing the banner.
            ExceptionManager.Publish(exception);
        }

    }
}
