// Stand-in for the Unity engine: Debug and its logger, writing to the console.
using System;

namespace UnityEngine
{
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public interface ILogHandler
	{
		void LogFormat(LogType logType, Object context, string format, params object[] args);
		void LogException(Exception exception, Object context);
	}

	public interface ILogger : ILogHandler
	{
		bool logEnabled { get; set; }
		LogType filterLogType { get; set; }
		void Log(object message);
		void Log(string tag, object message);
		void Log(LogType logType, object message);
		void LogWarning(string tag, object message);
		void LogError(string tag, object message);
	}

	public class Logger : ILogger
	{
		public Logger(ILogHandler logHandler) { this.logHandler = logHandler; }
		public ILogHandler logHandler { get; set; }
		public bool logEnabled { get; set; } = true;
		public LogType filterLogType { get; set; } = LogType.Log;
		public bool IsLogTypeAllowed(LogType logType) { return logEnabled && (logType == LogType.Exception || logType <= filterLogType); }
		public void Log(object message) { Log(LogType.Log, message); }
		public void Log(string tag, object message) { Log(LogType.Log, tag + ": " + message); }
		public void Log(LogType logType, object message) { if (IsLogTypeAllowed(logType)) logHandler.LogFormat(logType, null, "{0}", message); }
		public void LogWarning(string tag, object message) { Log(LogType.Warning, tag + ": " + message); }
		public void LogError(string tag, object message) { Log(LogType.Error, tag + ": " + message); }
		public void LogFormat(LogType logType, Object context, string format, params object[] args) { if (IsLogTypeAllowed(logType)) logHandler.LogFormat(logType, context, format, args); }
		public void LogFormat(LogType logType, string format, params object[] args) { LogFormat(logType, null, format, args); }
		public void LogException(Exception exception, Object context) { if (logEnabled) logHandler.LogException(exception, context); }
	}

	public static class Debug
	{
		class ConsoleHandler : ILogHandler
		{
			public void LogFormat(LogType logType, Object context, string format, params object[] args)
			{
				string text = args == null || args.Length == 0 ? format : string.Format(format, args);
				string line = (logType == LogType.Log ? "" : "[" + logType + "] ") + text;
				if (logType == LogType.Log) Console.Out.WriteLine(line); else Console.Error.WriteLine(line);
				Application.RaiseLog(text, logType == LogType.Exception ? Environment.StackTrace : "", logType);
			}
			public void LogException(Exception exception, Object context) { LogFormat(LogType.Exception, context, "{0}", exception); }
		}

		static readonly Logger s_Logger = new Logger(new ConsoleHandler());
		public static ILogger unityLogger { get { return s_Logger; } }
		public static ILogger logger { get { return s_Logger; } }
		public static bool isDebugBuild { get { return true; } }
		public static bool developerConsoleVisible { get; set; }

		public static void Log(object message) { s_Logger.Log(LogType.Log, message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogFormat(string format, params object[] args) { s_Logger.LogFormat(LogType.Log, format, args); }
		public static void LogWarning(object message) { s_Logger.Log(LogType.Warning, message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogWarningFormat(string format, params object[] args) { s_Logger.LogFormat(LogType.Warning, format, args); }
		public static void LogError(object message) { s_Logger.Log(LogType.Error, message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogErrorFormat(string format, params object[] args) { s_Logger.LogFormat(LogType.Error, format, args); }
		public static void LogException(Exception exception) { s_Logger.LogException(exception, null); }
		public static void LogException(Exception exception, Object context) { s_Logger.LogException(exception, context); }
		public static void LogAssertion(object message) { s_Logger.Log(LogType.Assert, message); }
		public static void Assert(bool condition) { if (!condition) s_Logger.Log(LogType.Assert, "Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) s_Logger.Log(LogType.Assert, message); }
		public static void Break() { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f, bool depthTest = true) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f, bool depthTest = true) { }
	}
}
