// Stands in for java.lang.String's static helpers (new String(byte[]), String.valueOf, length, substring).
using System.Text;

namespace java.lang
{
	public static class JString
	{
		/// <summary>Decodes bytes as UTF-8 (the charset the ranking server sends).</summary>
		public static string New(byte[] b)
		{
			return Encoding.UTF8.GetString(b);
		}

		public static string New(string s)
		{
			return new string(s.ToCharArray());
		}

		public static string ValueOf(long n)
		{
			return n.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	public static class StringEx
	{
		public static int Length(string s)
		{
			return s.Length;
		}

		/// <summary>Java substring(begin, end): end is exclusive; throws when out of range.</summary>
		public static string SubstringJ(this string s, int begin, int end)
		{
			return s.Substring(begin, end - begin);
		}
	}
}
