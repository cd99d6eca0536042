using System;
using System.Text;
using Zentevik.GALNENIA.SpeechExec.Internal.Logging;

namespace Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement
{
    public static class ExceptionManager
    {
        /// <summary>
        /// Type, message and stack trace of the exception and of each inner one.
        /// </summary>
        public static string ExceptionString(Exception exception)
        {
            var text = new StringBuilder();
            for (Exception current = exception; current != null; current = current.InnerException)
            {
                if (current != exception)
                    text.AppendLine("Inner exception:");
                text.AppendLine(current.GetType().FullName + ": " + current.Message);
                text.AppendLine(current.StackTrace);
            }
            return text.ToString();
        }

        /// <summary>
        /// Writes the exception as an error entry of the program-wide logger.
        /// </summary>
        public static void Publish(Exception exception)
        {
            Logger.LogError(exception);
        }
    }
}
