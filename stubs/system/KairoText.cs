// Stands in for the engine's localised-text helper: LT fills "<0>", "<1>" … in a template with the arguments.
namespace system
{
	public static class KairoText
	{
		public static string LT(string template, params object[] args)
		{
			string s = template;
			for (int i = 0; i < args.Length; i++)
			{
				s = s.Replace("<" + i + ">", args[i] == null ? "" : args[i].ToString());
			}
			return s;
		}
	}
}
