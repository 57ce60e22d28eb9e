/*
 * Holds the application's Serilog info and error loggers and writes exceptions to the error
 * logger.
 */
using System;
using Serilog;

namespace SiMon_Logging
{
    // The application's logger: the application sets its Serilog loggers.
    public class clsMainLogger
    {
        public ILogger MyInfoLogger
        {
            get; set;
        }

        public ILogger MyErrorLogger
        {
            get; set;
        }

        /// <summary>
        /// Does nothing while MyErrorLogger is unset; otherwise the exception's message fills the
        /// template's Message property.
        /// </summary>
        public void LogError(Exception exception)
        {
            if (MyErrorLogger != null)
                MyErrorLogger.Error(exception, "{Message}", exception.Message);
        }
    }
}
