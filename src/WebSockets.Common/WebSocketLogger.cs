/*
 * Routes WebSocket logging to an optional application logger, and also writes warnings and
 * formatted errors to System.Diagnostics.Trace. With no logger, whether from the parameterless
 * constructor or a null argument, only the Trace output happens.
 */
using System;
using System.Diagnostics;
using Serilog;

namespace WebSockets.Common
{
    // This class is used as wrapper between the ServerLogger
    // of each application and the logger used for the WebSocket
    // handling. 
    // 
    // There is an additional Trace information, which was manually
    // added for the use of ComInspector.
    public class WebSocketLogger : IWebSocketLogger
    {
        private SiMon_Logging.clsMainLogger LogWrapper;
        public SiMon_Logging.clsMainLogger GetLogWrapper()
        {
            return LogWrapper;
        }

        //ctor
        public WebSocketLogger()
        {

        }

        public WebSocketLogger(SiMon_Logging.clsMainLogger myLogger)
        {
            try
            {
                if (myLogger != null)
                {
                    LogWrapper = myLogger;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This level writes no Trace output.
        /// </summary>
        public void Information(string format, params object[] args)
        {
            if (LogWrapper != null)
            {
                if (LogWrapper.MyInfoLogger != null)
                    LogWrapper.MyInfoLogger.Information(format, args);

            }
        }

        /// <summary>
        /// Warnings reach the info logger at Information level, after the Trace warning.
        /// </summary>
        public void Warning(string format, params object[] args)
        {
            Trace.TraceWarning(format, args);
            if (LogWrapper != null)
            {
                if (LogWrapper.MyInfoLogger != null)
                    LogWrapper.MyInfoLogger.Information(format, args);
            }
        }

        /// <summary>
        /// The wrapped logger gets an Exception whose message is the raw format string; args appear
        /// only in the Trace output.
        /// </summary>
        public void Error(string format, params object[] args)
        {
            Trace.TraceError(format, args);

            if (LogWrapper != null)
            {
                LogWrapper.LogError(new Exception(format));
            }
        }

        /// <summary>
        /// Skipped when MyErrorLogger is null, even though the call itself goes through LogError;
        /// this overload writes no Trace output.
        /// </summary>
        public void Error(Exception exception)
        {
            if (LogWrapper != null)
            {
                if (LogWrapper.MyErrorLogger != null)
                    LogWrapper.LogError(exception);
            }
        }
    }

}
