// Stands in for the engine's debug log: one line per call on standard error.
using System;

namespace kairo.unity.util
{
	public static class Log
	{
		private static readonly object lock_ = new object();

		public static void Info(object msg)
		{
			lock (lock_)
			{
				Console.Error.WriteLine("[info] " + msg);
			}
		}

		public static void Info(string msg, object extra)
		{
			Info(extra == null ? msg : msg + " " + extra);
		}
	}
}
