/*
 * Checks that WebSocketLogger sends Information and Warning to clsMainLogger's info logger and
 * both Error overloads to its error logger. Each logger writes to a sink that keeps the events, so
 * the test can inspect them.
 */
using System;
using System.Collections.Generic;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using SiMon_Logging;
using WebSockets.Common;
using Xunit;

namespace WebSockets.Common.Tests
{
	public class WebSocketLoggerTests
	{
		/// <summary>
		/// Keeps every emitted event in memory, in arrival order.
		/// </summary>
		private class CollectingSink : ILogEventSink
		{
			public List<LogEvent> Events = new List<LogEvent>();

			public void Emit(LogEvent logEvent)
			{
				Events.Add(logEvent);
			}
		}

		[Fact]
		public void InformationAndWarningReachTheInfoLoggerAndErrorsTheErrorLogger()
		{
			var info = new CollectingSink();
			var errors = new CollectingSink();
			var mainLogger = new clsMainLogger
			{
				MyInfoLogger = new LoggerConfiguration().WriteTo.Sink(info).CreateLogger(),
				MyErrorLogger = new LoggerConfiguration().WriteTo.Sink(errors).CreateLogger()
			};
			var logger = new WebSocketLogger(mainLogger);

			logger.Information("joined {0}", "Office");
			logger.Warning("left {0}", "Lab");
			logger.Error("failed {0}", "Office");
			logger.Error(new InvalidOperationException("broken"));

			// Serilog treats {0} as a positional property and renders string values in quotes,
			// giving joined "Office".
			Assert.Equal(new[] { "joined \"Office\"", "left \"Lab\"" }, info.Events.ConvertAll(e => e.RenderMessage()));
			// The string overload turns its template into an exception message without
			// substituting the argument, so it stays "failed {0}".
			Assert.Equal(new[] { "failed {0}", "broken" }, errors.Events.ConvertAll(e => e.Exception.Message));
			Assert.All(errors.Events, e => Assert.Equal(LogEventLevel.Error, e.Level));
		}
	}
}
