using System;
using java.util;
using resource;

namespace script
{
	/// <summary>
	/// A scripted event: the windows it shows in turn (the front one is active).
	/// </summary>
	public class SerialEvent
	{
		public Vector scrWindow_ = new Vector();

		/// <summary>Whether the comic now meets a publisher's award or nomination condition.</summary>
		public static bool TermAnalysis(Vector events, int[][] term, string[] termStr, Comic com, Publisher pub)
		{
			throw new NotImplementedException();
		}
	}
}
