/*
 * Adds extension methods to NLog's Logger. The TraceMethod overloads write a Trace entry prefixed
 * with the calling method's name and source line, both taken from a stack frame. The UciCallId
 * overloads build a LogEventInfo carrying a shortened call id in the "UciCallId" property, which
 * NLogConfigurator's file layout prints, and attach a stack trace for the callsite column. All
 * public overloads go through the same private helper, so the frame depths used depend on that
 * exact call chain.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Diagnostics;

namespace UccNlog
{
	//https://stackoverflow.com/questions/8732087/nlogs-calling-method-and-line

	public static class NLogExtensions
	{
		#region Public Methods

		/// <summary>
		/// Every public TraceMethod overload calls TraceMethodInternal directly; that keeps the
		/// user's method at frame 2 there. An added wrapper layer would shift the reported method.
		/// </summary>
		public static void TraceMethod(this NLog.Logger logger)
		{
			TraceMethodInternal(logger, "entered");
		}

		public static void TraceMethod(this NLog.Logger logger, string message)
		{
			TraceMethodInternal(logger, message, null);
		}

		public static void TraceMethodException(this NLog.Logger logger, string message, Exception exception)
		{
			TraceMethodInternal(logger, message, exception);
		}

		public static void TraceMethod(this NLog.Logger logger, string message, params object[] args)
		{
			TraceMethodInternal(logger, message, null, args);
		}

		public static void TraceMethodException(this NLog.Logger logger, string message, Exception exception, params object[] args)
		{
			TraceMethodInternal(logger, message, exception, args);
		}

		/// <summary>
		/// The IsEnabled check skips building the event and walking the stack when the level is
		/// filtered out.
		/// </summary>
		public static void LogWithUciCallId(this NLog.Logger logger, NLog.LogLevel logLevel, string uciCallId, string message, params object[] args)
		{
			if (!logger.IsEnabled(logLevel))
			{
				return;
			}

			var info = new NLog.LogEventInfo(logLevel, logger.Name, null, message, args);

			try
			{
				// Keeps at most the first 8 characters, so "abcdef1234" becomes "abcdef12". Null
				// or empty gives an empty string.
				string shortCalLId = string.IsNullOrEmpty(uciCallId) ? String.Empty : uciCallId.Substring(0, Math.Min(8, uciCallId.Length));

				info.Properties["UciCallId"] = (shortCalLId);

				// Skipping two frames starts the recorded trace at the caller of this method's
				// caller; its first frame is what the callsite layout shows.
				info.SetStackTrace(new StackTrace(2, true), 0);
			}
			catch (Exception)
			{
				//nop
			}

			// The event is logged even when the try block failed, then without the property or the
			// stack trace.
			logger.Log(info);
		}

		public static void LogExceptionWithUciCallId(this NLog.Logger logger, NLog.LogLevel logLevel, string uciCallId, string message, Exception ex)
		{
			if (!logger.IsEnabled(logLevel))
			{
				return;
			}

			// The message is passed with null arguments, so it is not used as a format string.
			var info = new NLog.LogEventInfo(logLevel, logger.Name, null, message, null, ex);

			try
			{
				string shortCalLId = string.IsNullOrEmpty(uciCallId) ? String.Empty : uciCallId.Substring(0, Math.Min(8, uciCallId.Length));

				info.Properties["UciCallId"] = shortCalLId;

				info.SetStackTrace(new StackTrace(2, true), 0);
			}
			catch (Exception)
			{
				//nop
			}

			logger.Log(info);
		}

		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// StackFrame(2) skips this helper and the public overload, landing on the method that
		/// called TraceMethod.
		/// </summary>
		private static void TraceMethodInternal(this NLog.Logger logger, string message, Exception exception = null, params object[] args)
		{
			TraceMethodInternal(logger, new StackFrame(2, true), message, exception, false, args);
		}

		private static void TraceMethodInternal(this NLog.Logger logger, StackFrame callersFrame, string message, Exception exception = null, bool showTypeName = false, params object[] args)
		{
			String typeInfo = string.Empty;
			if (showTypeName)
			{
				var callerType = callersFrame.GetMethod().DeclaringType;
				if (callerType != null)
				{
					typeInfo = callerType.FullName;
				}
			}

			var methodInfo = callersFrame.GetMethod().Name;
			int lineNumber = callersFrame.GetFileLineNumber();

			// The message is used as a format string only when args are given, so literal braces
			// in a plain message are logged as they are.
			var formattedMessage = (args == null || args.Length == 0) ? message : String.Format(message, args);

			String logMessage = $"{typeInfo}{(showTypeName ? "." : string.Empty)}{methodInfo} at line {lineNumber}: {formattedMessage}";

			if (exception == null)
				logger.Trace(logMessage);
			else
				logger.TraceException(logMessage, exception);
		}

		#endregion Private Methods
	}
}
