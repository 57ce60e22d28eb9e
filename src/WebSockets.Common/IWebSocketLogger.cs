/*
 * Logging contract with one format-string method per level, plus an exception overload for errors.
 */
using System;

namespace WebSockets.Common
{
    public interface IWebSocketLogger
    {
		void Information(string format, params object[] args);

		void Warning(string format, params object[] args);

		void Error(string format, params object[] args);

		void Error(Exception exception);
    }
}
