// Stand-in for the Unity engine: Debug and its logger, writing to the console (warnings and errors to stderr).
using System;

namespace UnityEngine
{
	public interface ILogger
	{
		bool logEnabled { get; set; }
	}

	public static class Debug
	{
		class ConsoleLogger : ILogger
		{
			public bool logEnabled { get; set; } = true;
		}

		static readonly ConsoleLogger s_Logger = new ConsoleLogger();
		public static ILogger logger { get { return s_Logger; } }
		/// <summary>
		/// Always true in this stub, whereas Unity answers true only in the Editor and in
		/// development builds.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }

		static void Write(string kind, object message)
		{
			if (!s_Logger.logEnabled) return;
			if (kind == null) Console.Out.WriteLine(message);
			else Console.Error.WriteLine("[" + kind + "] " + message);
		}
		public static void Log(object message) { Write(null, message); }
		public static void LogWarning(object message) { Write("Warning", message); }
		public static void LogError(object message) { Write("Error", message); }
		public static void LogException(Exception exception) { Write("Exception", exception); }
	}
}
