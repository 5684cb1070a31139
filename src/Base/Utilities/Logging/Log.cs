namespace Zentevik.EvvaVex.Private.Base.Utilities.Logging
{
    using System;

    /// <summary>
    /// Writes log events to standard error, one line each.
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// Logs information.
        /// </summary>
        /// <param name="logEvent">The event.</param>
        /// <param name="message">The message.</param>
        public static void LogInfo(BaseLogEvent logEvent, string message)
        {
            Write("INFO", logEvent, message);
        }

        /// <summary>
        /// Logs an error the operation cannot recover from.
        /// </summary>
        /// <param name="logEvent">The event.</param>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        public static void LogNonRecoverableError(BaseLogEvent logEvent, string message, Exception exception)
        {
            Write("ERROR", logEvent, message + ": " + exception.Message);
        }

        /// <summary>
        /// Writes one line when the event is on.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <param name="logEvent">The event.</param>
        /// <param name="message">The message.</param>
        private static void Write(string level, BaseLogEvent logEvent, string message)
        {
            if (logEvent.isOn)
            {
                Console.Error.WriteLine("{0} {1}: {2}", level, logEvent.Name, message);
            }
        }
    }
}
