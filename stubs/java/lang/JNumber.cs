// Stands in for java.lang.Long.parseLong and java.lang.Integer.parseInt (decimal, optional sign, throws on bad text).
using System.Globalization;

namespace java.lang
{
	public static class JLong
	{
		public static long ParseLong(string s)
		{
			return long.Parse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
		}
	}

	public static class JInteger
	{
		public static int ParseInt(string s)
		{
			return int.Parse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
		}
	}
}
